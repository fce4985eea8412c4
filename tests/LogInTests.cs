/*
 * Covers the account flows on LogIn and ProfileUser: logging in with typed fields or a stored
 * token, choosing a nickname, registering, resetting a forgotten password, logging out and the
 * maintenance notice. Each test sets input fields, calls a button handler, reads the message
 * captured by the Scene and then feeds the server's reply. Status 0 completes a step, while a
 * nonzero status shows the server message or a next step such as the captcha. Checks made before
 * sending leave nothing sent. The PlayerPrefs keys LogInStatus and token hold the session, and a
 * Scene given a setup action that sets them starts from a stored session.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LogInTests {

    [Fact]
    public void LogInSendsTheTypedAccountAndShowsARefusal() {
        using var s = new Scene();
        LogIn.instance.txtTenDN.text = "alice";
        LogIn.instance.txtMatKhau.text = "secret";
        // The typed account is sent as userName and password, unchanged.
        LogIn.instance.btnLogInNormal();
        var login = s.Sent("login");
        Assert.Equal("alice", (string)login["userName"]);
        Assert.Equal("secret", (string)login["password"]);

        GameManager.instance.panelAlertInformation.SetActive(false);
        // Status 1 shows the server's message in the shared alert.
        s.Receive("login", new { status = 1, message = "Sai mật khẩu" }, () => GameManager.instance.panelAlertInformation.activeSelf);
        Assert.Equal("Sai mật khẩu", GameManager.instance.txtContentAlertInfo.text);
    }

    /// <summary>
    /// Builds the userInfo of a successful reply. vipLevel 2 selects listImgRank[2], and
    /// luckySpinLeft 3 becomes the wheel counter text.
    /// </summary>
    static object User(string nickname) => new {
        nickname, userId = 7, token = "tk", gold = 100, diamond = 500, vipLevel = 2, luckySpinLeft = 3
    };

    [Fact]
    public void LogInAcceptedShowsTheGameAndJoinsTaiXiu() {
        using var s = new Scene();
        LogIn.instance.txtTenDN.text = "alice";
        LogIn.instance.txtMatKhau.text = "secret";
        LogIn.instance.btnLogInNormal();
        var login = s.Sent("login");
        // Typed logins carry type ACCOUNT.
        Assert.Equal("ACCOUNT", (string)login["type"]);

        LogIn.instance.panelUserLogin.SetActive(false);
        // Success is judged by several separate effects: profile fields taken from userInfo, the
        // stored LogInStatus, and a tai_xiu_join_or_create_room request sent afterwards.
        s.Receive("login", new { status = 0, userInfo = User("bob"), appConfig = new { } }, () => LogIn.instance.panelUserLogin.activeSelf);
        Assert.False(LogIn.instance.panelAllLogin.activeSelf);
        Assert.True(GameManager.instance.allGamePlayTaiXiu.activeSelf);
        Assert.Equal("bob", ProfileUser.Instance.txtNickname.text);
        Assert.Equal("3 Lượt", GameManager.instance.txtTotalLuckWheel.text);
        Assert.Same(ProfileUser.Instance.listImgRank[2], ProfileUser.Instance.imgRankCurrent.GetComponent<Image>().sprite);
        Assert.Equal(1, PlayerPrefs.GetInt("LogInStatus"));
        s.Sent("tai_xiu_join_or_create_room");
    }

    [Fact]
    public void LogInWithEmptyFieldsSendsNothingAndARefusalShowsTheCaptcha() {
        using var s = new Scene();
        LogIn.instance.txtTenDN.text = "alice";
        // With the password field empty, the handler shows the log-in error alert and sends no
        // login at all.
        LogIn.instance.btnLogInNormal();
        Assert.Equal("Lỗi đăng nhập, mời bạn đăng nhập lại", GameManager.instance.txtContentAlertInfo.text);
        Assert.False(s.WasSent("login"));

        LogIn.instance.txtMatKhau.text = "secret";
        LogIn.instance.btnLogInNormal();
        LogIn.instance.imgCapcha.gameObject.SetActive(false);
        // Status 2 with a captchaImageUrl is expected to bring up the captcha image.
        s.Receive("login", new { status = 2, message = "Nhập mã", captchaImageUrl = "http://127.0.0.1/c.png" }, () => LogIn.instance.imgCapcha.gameObject.activeSelf);
    }

    [Fact]
    public void LogInWithoutNicknameAsksForOneAndRegisteringItCompletesTheLogIn() {
        using var s = new Scene();
        LogIn.instance.panelNhapTen.SetActive(false);
        // A userInfo with no nickname leaves the login unfinished: the name panel opens,
        // LogInStatus stays 0, and no Tai Xiu room is joined yet.
        s.Receive("login", new { status = 0, userInfo = new { userId = 7, token = "tk" }, appConfig = new { } }, () => LogIn.instance.panelNhapTen.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("LogInStatus"));
        Assert.False(s.WasSent("tai_xiu_join_or_create_room"));

        // Each name breaks the rule in its own way: 3 characters is too short, '#' is a special
        // character, and 21 characters is one over the limit. Each shows the same rule text.
        foreach (var bad in new[] { "abc", "bob#1", "abcdefghijklmnopqrstu" }) {
            // The log text is cleared on each pass, so the check proves that this name set it.
            LogIn.instance.txtLogNhapTen.text = "";
            LogIn.instance.tenNV.text = bad;
            LogIn.instance.btnNhapTen();
            Assert.Equal("Tên có độ dài 4-20 ký tự và không có ký tự đặc biệt", LogIn.instance.txtLogNhapTen.text);
        }
        Assert.False(s.WasSent("register_nickname"));

        LogIn.instance.tenNV.text = "bobby";
        LogIn.instance.btnNhapTen();
        // A valid 5-character name is sent as nickname.
        Assert.Equal("bobby", (string)s.Sent("register_nickname")["nickname"]);
        LogIn.instance.panelUserLogin.SetActive(false);
        // Registering the nickname completes the pending login: the name panel closes and
        // LogInStatus becomes 1.
        s.Receive("register_nickname", new { status = 0, userInfo = new { gold = 1, diamond = 5 } }, () => LogIn.instance.panelUserLogin.activeSelf);
        Assert.False(LogIn.instance.panelNhapTen.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LogInStatus"));
    }

    [Fact]
    public void RegisterChecksThePasswordsAndPrefillsTheUserName() {
        using var s = new Scene();
        // btnRegister opens the form. Mismatched passwords stop at the alert before any register
        // message is sent.
        LogIn.instance.btnRegister();
        LogIn.instance.txtTenDN_DK.text = "carol";
        LogIn.instance.txtMatKhau_DK.text = "pw1";
        LogIn.instance.txtNhapLaiMK_DK.text = "pw2";
        LogIn.instance.btnSuccess();
        Assert.Equal("Xác nhận mật khẩu không khớp", GameManager.instance.txtContentAlertInfo.text);
        Assert.False(s.WasSent("register"));

        LogIn.instance.txtMatKhau_DK.text = "pw1";
        LogIn.instance.txtNhapLaiMK_DK.text = "pw1";
        LogIn.instance.btnSuccess();
        var reg = s.Sent("register");
        Assert.Equal("carol", (string)reg["userName"]);
        Assert.Equal("pw1", (string)reg["password"]);
        // After success, the registered user name is copied into the log-in field and the register
        // panel closes.
        s.Receive("register", new { status = 0, message = "Đăng ký thành công" }, () => LogIn.instance.txtTenDN.text == "carol");
        Assert.Equal("Đăng ký thành công", GameManager.instance.txtContentAlertInfo.text);
        Assert.False(LogIn.instance.panelRegister.activeSelf);
    }

    [Fact]
    public void ForgotPasswordGoesToStepTwoAndBackToStepOne() {
        using var s = new Scene();
        LogIn.instance.btnShowForgotPassword();
        LogIn.instance.txtQuenMK_userName.text = "dave";
        // Step one sends only the typed user name, and status 0 moves the dialog from step one to
        // step two.
        LogIn.instance.btnForgotPassword();
        Assert.Equal("dave", (string)s.Sent("forgot_password")["userName"]);
        LogIn.instance.quenMkStepTwo.SetActive(false);
        s.Receive("forgot_password", new { status = 0 }, () => LogIn.instance.quenMkStepTwo.activeSelf);
        Assert.False(LogIn.instance.quenMkStepOne.activeSelf);

        LogIn.instance.txtNhapCode_QuenMK.text = "1234";
        LogIn.instance.txtNhapPass_QuenMK.text = "new1";
        LogIn.instance.txtNhapPass_QuenMK_NhapLai.text = "new2";
        // The two new passwords differ, so the handler reports in txtDiaLog and sends nothing.
        LogIn.instance.btnEnterCodeForgotPassword();
        Assert.Equal("Mật khẩu không hợp lệ !", LogIn.instance.txtDiaLog.text);
        Assert.False(s.WasSent("enter_code_forgot_password"));

        LogIn.instance.txtNhapPass_QuenMK_NhapLai.text = "new1";
        LogIn.instance.btnEnterCodeForgotPassword();
        // The user name typed in step one is sent again with the code and the password, so step
        // two relies on the value kept from step one.
        var code = s.Sent("enter_code_forgot_password");
        Assert.Equal("dave", (string)code["userName"]);
        Assert.Equal("1234", (string)code["code"]);
        Assert.Equal("new1", (string)code["password"]);
        // A confirmed reset returns the dialog to step one and closes the whole panel.
        s.Receive("enter_code_forgot_password", new { status = 0 }, () => LogIn.instance.quenMkStepOne.activeSelf);
        Assert.False(LogIn.instance.quenMkStepTwo.activeSelf);
        Assert.False(LogIn.instance.panelQuenMK.activeSelf);
    }

    [Fact]
    public void ForgotPasswordWithEmptyFieldsSendsNothingAndHidesTheLoadingPanel() {
        using var s = new Scene();
        LogIn.instance.btnShowForgotPassword();
        // Both steps with empty fields leave the loading panel hidden and send nothing.
        LogIn.instance.btnForgotPassword();
        Assert.False(GameManager.instance.loadingPanelNew.activeSelf);
        LogIn.instance.btnEnterCodeForgotPassword();
        Assert.False(GameManager.instance.loadingPanelNew.activeSelf);
        Assert.False(s.WasSent("forgot_password") || s.WasSent("enter_code_forgot_password"));
    }

    [Fact]
    public void StoredSessionSendsItsTokenOnceConnectedAndARejectionClearsIt() {
        // The setup stores a session before the Scene connects, so the stored token goes out as
        // login_token.
        using var s = new Scene(() => { PlayerPrefs.SetInt("LogInStatus", 1); PlayerPrefs.SetString("token", "tk"); });
        Assert.Equal("tk", (string)s.Sent("login_token")["token"]);
        LogIn.instance.panelNotLogin.SetActive(false);
        // A rejected token is erased from PlayerPrefs and the not-logged-in panel shows.
        s.Receive("login_token", new { status = 1 }, () => PlayerPrefs.GetString("token") == "");
        Assert.True(LogIn.instance.panelNotLogin.activeSelf);
    }

    [Fact]
    public void AReconnectHandlesALoginTokenReplyNoMoreOftenThanTheFirstConnect() {
        using var s = new Scene(() => { PlayerPrefs.SetInt("LogInStatus", 1); PlayerPrefs.SetString("token", "tk"); });
        s.Sent("login_token");
        var reply = new { status = 0, userInfo = User("bob"), appConfig = new { } };
        LogIn.instance.panelUserLogin.SetActive(false);
        s.Receive("login_token", reply, () => LogIn.instance.panelUserLogin.activeSelf);
        // Records the Tai Xiu join count after the first accepted token reply.
        int first = s.Count("tai_xiu_join_or_create_room");

        // RestartServer reconnects with the token still stored, so login_token goes out again. The
        // join count is then compared with the one recorded after the first reply.
        s.RestartServer();
        Assert.Equal("tk", (string)s.Sent("login_token")["token"]);
        LogIn.instance.panelUserLogin.SetActive(false);
        s.Receive("login_token", reply, () => LogIn.instance.panelUserLogin.activeSelf);
        Assert.Equal(first, s.Count("tai_xiu_join_or_create_room"));
    }

    [Fact]
    public void ConnectingHidesTheLoadingPanelsAndSendsNoTokenWithoutASession() {
        using var s = new Scene();
        // With no stored session, connecting must leave both loading panels hidden and send no
        // login_token.
        Assert.True(s.RunUntil(() => !GameManager.instance.loadingPanelConnectNew.activeSelf && !GameManager.instance.loadingPanelNew.activeSelf));
        Assert.False(s.WasSent("login_token"));
    }

    [Fact]
    public void EnterOnTheConfirmPanelLogsOutAndTheReplyShowsItsMessage() {
        using var s = new Scene();
        // confirmLogout opens the confirm panel. Return is held in KeysHeld only until logout is
        // captured, and it takes LogInStatus from the 1 set here to 0.
        ProfileUser.Instance.confirmLogout();
        GameManager.instance.panelAlertInformation.SetActive(false);
        LogIn.instance.panelNotLogin.SetActive(false);
        PlayerPrefs.SetInt("LogInStatus", 1);
        UnityPlayer.Player.KeysHeld.Add(KeyCode.Return);
        s.Sent("logout");
        UnityPlayer.Player.KeysHeld.Clear();
        Assert.True(LogIn.instance.panelNotLogin.activeSelf);
        Assert.False(ProfileUser.Instance.panelConfirmLogout.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("LogInStatus"));

        ProfileUser.Instance.panelAlertLogout.SetActive(false);
        // The logout reply carries only a message, which appears in ProfileUser's own alert, and
        // it hides allGamePlayParent.
        s.Receive("logout", new { message = "Đã đăng xuất" }, () => ProfileUser.Instance.panelAlertLogout.activeSelf);
        Assert.Equal("Đã đăng xuất", ProfileUser.Instance.txtAlertLogout.text);
        Assert.False(GameManager.instance.allGamePlayParent.activeSelf);
    }

    [Fact]
    public void LogOutClosesTheInformationPanel() {
        using var s = new Scene();
        GameManager.instance.panelAlertInformation.SetActive(true);
        // btnLogOut closes an information alert left open.
        ProfileUser.Instance.btnLogOut();
        Assert.False(GameManager.instance.panelAlertInformation.activeSelf);
    }

    [Fact]
    public void MaintenanceNoticeShowsItsMessageAndClosingClearsTheDialog() {
        using var s = new Scene();
        // The maintenance message goes into the shared alert text. Panel_Dialog is a separate
        // dialog, looked up by name.
        s.Receive("system_maintenance_notify", new { message = "Bảo trì" }, () => GameManager.instance.txtContentAlertInfo.text == "Bảo trì");
        var dialog = GameObject.Find("Panel_Dialog");
        var text = dialog.transform.GetChild(0).GetChild(2).GetComponent<Text>();
        text.text = "Bảo trì";
        // Closing clears the dialog text set above and moves the dialog to y 2000.
        LogIn.instance.closePanel_SYSTEM_MAINTENANCE_NOTIFY();
        Assert.Equal("", text.text);
        Assert.Equal(2000, dialog.GetComponent<RectTransform>().anchoredPosition.y);
    }

    [Fact]
    public void FacebookLogInCancelledHidesTheLoadingPanelOnly() {
        using var s = new Scene();
        GameManager.instance.loadingPanelNew.SetActive(true);
        // With no Facebook log-in completed, the handler hides the loading panel and sends no
        // login.
        LogIn.instance.btnLogInFacebook();
        Assert.False(GameManager.instance.loadingPanelNew.activeSelf);
        Assert.False(s.WasSent("login"));
    }
}
