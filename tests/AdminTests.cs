/*
 * Exercises the admin screens end to end: each test opens a Scene, stores a logged-in account in
 * PlayerPrefs and calls the screen methods that the buttons would call. It then checks the
 * payloads the screens send to the server, read back by command with Sent or WasSent. It also
 * checks what the screens show after replies are fed in with Receive or Send, where Receive takes
 * a condition that the reply should bring about. QuanLyManager switches the tabs, while the info
 * and agency managers fill their own panels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdminTests {

    /// <summary>
    /// Alert is the text of the shared alert box, where results and errors appear.
    /// </summary>
    static QuanLyManager M => QuanLyManager.instance;
    static QuanLyThongTinManager Info => QuanLyThongTinManager.instance;
    static QuanLyDaiLyManager DaiLy => QuanLyDaiLyManager.instance;
    static string Alert => GameManager.instance.txtContentAlertInfo.text;

    /// <summary>
    /// Balances are stored as strings and shown as they are; the user type decides which edit
    /// controls and labels appear, as the first two tests check.
    /// </summary>
    static void LogIn(int userType) {
        PlayerPrefs.SetString("username", "boss01");
        PlayerPrefs.SetString("name", "Boss");
        PlayerPrefs.SetString("diamond", "900");
        PlayerPrefs.SetString("diamondSafe", "70");
        PlayerPrefs.SetInt("usertype", userType);
    }

    /// <summary>
    /// Each field has its own number, so each column of a row can be matched to one field, as
    /// dongTien 300 and diamondSafe 60 are in the row checks.
    /// </summary>
    static object Agency(string nickname) {
        return new { nickname, muaVao = 100, banRa = 200, dongTien = 300, hoaHong = 40, diamond = 500, diamondSafe = 60 };
    }

    [Fact]
    public void TabsShowTheirPanelEditControlsByUserTypeAndLoadTheirData() {
        using var s = new Scene();
        LogIn(9999);
        // These are hidden first so that showTab is seen to turn them on; edit controls show with
        // a scale of one and hide with a scale of zero.
        M.tabPanels[1].SetActive(false);
        M.tabButtons[1].transform.GetChild(1).gameObject.SetActive(false);
        M.showTab(1);
        Assert.True(M.tabPanels[1].activeSelf);
        Assert.True(M.tabButtons[1].transform.GetChild(1).gameObject.activeSelf);
        Assert.False(M.tabPanels[0].activeSelf);
        Assert.Equal(Vector3.one, M.panelEditAgeny.transform.localScale);
        Assert.Equal(Vector3.one, M.btnShowPanelSendMessage.transform.localScale);
        // For tabs 1 and 2, the list request carries the tab number as viewType.
        Assert.Equal(1, (int)s.Sent("admin_get_list_agency")["viewType"]);

        M.showTab(2);
        Assert.Equal(new Vector3(0, 0, 0), M.panelEditAgeny.transform.localScale);
        Assert.Equal(2, (int)s.Sent("admin_get_list_agency")["viewType"]);
        // With user type 1 the rule turns around: the edit panel shows on tab 2 and the
        // send-message button is hidden on tab 1.
        PlayerPrefs.SetInt("usertype", 1);
        M.showTab(2);
        Assert.Equal(Vector3.one, M.panelEditAgeny.transform.localScale);
        M.showTab(1);
        Assert.Equal(new Vector3(0, 0, 0), M.btnShowPanelSendMessage.transform.localScale);

        M.showTab(0);
        Assert.True(s.WasSent("admin_get_agency_info"));
        M.showTab(3);
        Assert.Equal(Constant.GIFT_CODE_TYPE_LIVE_STREAM, (int)s.Sent("admin_get_gift_code_log")["type"]);
        M.showTab(5);
        Assert.True(s.WasSent("admin_get_present_log"));
    }

    [Fact]
    public void AccountInfoShowsTheStoredAccountAndFillsBothPeriods() {
        using var s = new Scene();
        LogIn(1);
        Info.clickDayButton();
        Assert.Equal(Constant.GROUP_TYPE_DAY, (int)s.Sent("admin_get_agency_info")["groupType"]);
        Info.showData();
        Assert.Equal("Boss", Info.nicknameText.text);
        Assert.Equal("900", Info.soDuText.text);
        Assert.Equal("70", Info.ketSatText.text);
        Assert.Equal("DL Cấp 1", Info.loaiTaiKhoanText.text);
        var info = new { muaVao = 100, banRa = 200, dongTien = 300, hoaHong = 40 };
        // A reply with timeType 0 fills the current column, here tongMuaVao 100 and hoaHong 40.
        s.Receive("admin_get_agency_info", new { status = 0, groupType = 3, timeType = 0, agencyInfo = info },
            () => Info.tongMuaVaoCurrentText.text == "100");
        Assert.Equal("40", Info.hoaHongCurrentText.text);
        Assert.Equal("Hôm nay", Info.currentText.text);
        Assert.Equal("Hôm qua", Info.prevText.text);
        // A reply with timeType -1 fills only the previous column: its banRa 70 lands there, and
        // the current banRa 200 stays.
        s.Receive("admin_get_agency_info", new { status = 0, groupType = 3, timeType = -1, agencyInfo = new { banRa = 70 } },
            () => Info.tongBanRaPrevText.text == "70");
        Assert.Equal("200", Info.tongBanRaCurrentText.text);
    }

    [Fact]
    public void NotificationIsSentWithTitleContentAndTypeOnlyWhenFilled() {
        using var s = new Scene();
        Info.panelSendNotification.SetActive(false);
        Info.showPanelSendMessage();
        Assert.True(Info.panelSendNotification.activeSelf);
        Info.inputTitle.text = "Bảo trì";
        // With the content still empty, nothing is sent; WasSent is given 0.3 for this check.
        Info.sendMessageToServer();
        Assert.False(s.WasSent("admin_send_notification", 0.3));

        // The sent type is the dropdown value plus one, so index 2 sends type 3.
        M.myDropdown.value = 2;
        Info.inputContent.text = "Tối nay";
        Info.sendMessageToServer();
        var sent = s.Sent("admin_send_notification");
        Assert.Equal("Bảo trì", (string)sent["title"]);
        Assert.Equal("Tối nay", (string)sent["content"]);
        Assert.Equal(3, (int)sent["type"]);
        // Status 0 shows the server's message, while status 1 shows the fixed retry text even
        // though the reply has no message.
        s.Receive("admin_send_notification", new { status = 0, message = "Đã gửi" }, () => Alert == "Đã gửi");
        s.Receive("admin_send_notification", new { status = 1 }, () => Alert == "Thất bại, thử lại");

        Info.cancelSendMessage();
        Assert.False(Info.panelSendNotification.activeSelf);
        Assert.Equal("", Info.inputTitle.text);
    }

    [Fact]
    public void AgencyListShowsRowsSortsAndOpensTheLevelTwoListOfAnAgency() {
        using var s = new Scene();
        LogIn(9999);
        DaiLy.showData(Constant.VIEW_FOR_AGENCY_1);
        s.Sent("admin_get_list_agency");
        // One agency in the reply gives one row in thongKeContent, and the loading indicator is
        // hidden once the row is drawn.
        s.Receive("admin_get_list_agency", new { status = 0, agencyInfos = new[] { Agency("dl1") } },
            () => DaiLy.thongKeContent.transform.childCount == 1);
        Assert.False(GameManager.instance.loadingData.activeSelf);
        var row = DaiLy.thongKeContent.transform.GetChild(0);
        Assert.Equal("dl1", row.Find("nicknameText").GetComponent<Text>().text);
        Assert.Equal("300", row.Find("dongTienText").GetComponent<Text>().text);
        Assert.Equal("60", row.Find("ketSatText").GetComponent<Text>().text);

        M.tabPanels[2].SetActive(false);
        // The row's detail button asks for that agency's level-two list (viewType 2 with its
        // nickname) and switches to tab 2, which was hidden just before.
        row.Find("btnDetail").GetComponent<Button>().onClick.Invoke();
        var ds2 = s.Sent("admin_get_list_agency");
        Assert.Equal("dl1", (string)ds2["nickname"]);
        Assert.Equal(2, (int)ds2["viewType"]);
        Assert.True(M.tabPanels[2].activeSelf);
        // The new reply replaces the rows instead of adding to them, and level-two rows hide their
        // detail button.
        s.Receive("admin_get_list_agency", new { status = 0, agencyInfos = new[] { Agency("dl2") } },
            () => DaiLy.thongKeContent.transform.childCount == 1 && DaiLy.thongKeContent.transform.GetChild(0) != row);
        Assert.False(DaiLy.thongKeContent.transform.GetChild(0).Find("btnDetail").gameObject.activeSelf);

        DaiLy.changeGroupType(Constant.GROUP_TYPE_WEEK);
        Assert.Equal(Constant.GROUP_TYPE_WEEK, (int)s.Sent("admin_get_list_agency")["groupType"]);
        DaiLy.changeTimeType(Constant.TIME_TYPE_LAST);
        Assert.Equal(Constant.TIME_TYPE_LAST, (int)s.Sent("admin_get_list_agency")["timeType"]);
        // Sorting the same column twice flips the direction from sortType 1 to -1 with sortGroup
        // 2, and the title at index 1 shows its second child as the mark.
        DaiLy.filterDataThongKe(2);
        Assert.Equal(1, (int)s.Sent("admin_get_list_agency")["sortType"]);
        DaiLy.filterDataThongKe(2);
        var sorted = s.Sent("admin_get_list_agency");
        Assert.Equal(2, (int)sorted["sortGroup"]);
        Assert.Equal(-1, (int)sorted["sortType"]);
        Assert.True(DaiLy.listTitleFilter[1].transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void AgencyIsAddedAndRemovedWithACode() {
        using var s = new Scene();
        LogIn(9999);
        DaiLy.panelAddAgency.SetActive(false);
        DaiLy.showPanelAddAgency();
        Assert.True(DaiLy.panelAddAgency.activeSelf);
        DaiLy.inputNicknameAgency.text = "dl9";
        DaiLy.confirmAddAgency();
        Assert.Equal("Thông tin chưa hợp lệ", Alert);
        DaiLy.inputOTPNicknameAgency.text = "123";
        DaiLy.confirmAddAgency();
        var add = s.Sent("admin_add_agency");
        Assert.Equal("dl9", (string)add["nickname"]);
        Assert.Equal("123", (string)add["code"]);
        // Send delivers a reply without a condition, so Frames(0.3f) runs the scene before the
        // check that a failed add leaves the panel open.
        s.Send("admin_add_agency", new { status = 1, message = "Sai mã" });
        s.Frames(0.3f);
        Assert.True(DaiLy.panelAddAgency.activeSelf);
        // A successful add closes the panel, clears the nickname input and reloads the agency
        // list.
        s.Receive("admin_add_agency", new { status = 0 }, () => !DaiLy.panelAddAgency.activeSelf);
        Assert.Equal("", DaiLy.inputNicknameAgency.text);
        Assert.True(s.WasSent("admin_get_list_agency"));

        DaiLy.panelDeleteAgency.SetActive(false);
        DaiLy.showPanelDeleteAgency();
        Assert.True(DaiLy.panelDeleteAgency.activeSelf);
        DaiLy.inputDeleteNicknameAgency.text = "dl9";
        DaiLy.inputOTPXoaNicknameAgency.text = "456";
        DaiLy.confirmDeleteAgency();
        Assert.Equal("456", (string)s.Sent("admin_delete_agency")["code"]);
        // Deleting works the same way: success closes the panel, clears the code input and reloads
        // the list.
        s.Receive("admin_delete_agency", new { status = 0 }, () => !DaiLy.panelDeleteAgency.activeSelf);
        Assert.Equal("", DaiLy.inputOTPXoaNicknameAgency.text);
        Assert.True(s.WasSent("admin_get_list_agency"));

        DaiLy.showPanelAddAgency();
        DaiLy.inputNicknameAgency.text = "x";
        DaiLy.cancelAddAgency();
        Assert.False(DaiLy.panelAddAgency.activeSelf);
        Assert.Equal("", DaiLy.inputNicknameAgency.text);
    }
}
