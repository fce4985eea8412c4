using Xunit;

public class LogInTests {

    [Fact]
    public void LogInSendsTheTypedAccountAndShowsARefusal() {
        using var s = new Scene();
        LogIn.instance.txtTenDN.text = "alice";
        LogIn.instance.txtMatKhau.text = "secret";
        LogIn.instance.btnLogInNormal();
        var login = s.Sent("login");
        Assert.Equal("alice", (string)login["userName"]);
        Assert.Equal("secret", (string)login["password"]);

        GameManager.instance.panelAlertInformation.SetActive(false);
        s.Receive("login", new { status = 1, message = "Sai mật khẩu" }, () => GameManager.instance.panelAlertInformation.activeSelf);
        Assert.Equal("Sai mật khẩu", GameManager.instance.txtContentAlertInfo.text);
    }
}
