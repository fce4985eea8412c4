/*
 * Checks ProfileUser's account screens: profile tabs, the password change, registering and
 * removing a phone with a code, diamond transfers with their fee and code, the diamond safe, the
 * paged transfer and money-change logs, an admin's nickname look-up, and VIP points. Each test
 * first writes the log-in values into PlayerPrefs with LogIn, calls a ProfileUser handler, reads
 * the request it sent, then feeds a reply and checks the fields it fills. Most refusals are
 * checked through the text of GameManager's shared alert. The user type given to LogIn decides
 * which controls appear and whether the transfer amount comes from the VND fields.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileTests {

    static ProfileUser P => ProfileUser.Instance;
    /// <summary>
    /// Text of the single shared alert. Both local checks and server messages end up here.
    /// </summary>
    static string Alert => GameManager.instance.txtContentAlertInfo.text;

    // What the log-in leaves in PlayerPrefs for the account screens.
    static void LogIn(int userType) {
        // The screens read the balances and the phone from PlayerPrefs, not from the server, so
        // the values set here are the ones the tests later find in the text fields.
        PlayerPrefs.SetInt("LogInStatus", 1);
        PlayerPrefs.SetString("username", "bob01");
        PlayerPrefs.SetString("name", "Bob");
        PlayerPrefs.SetString("gold", "50");
        PlayerPrefs.SetString("diamond", "900");
        PlayerPrefs.SetString("diamondSafe", "0");
        PlayerPrefs.SetString("phone", "0901");
        PlayerPrefs.SetInt("usertype", userType);
    }

    static string RowText(GameObject content, string name) {
        // The row count is checked first, so a missing row fails with a message instead of
        // throwing on GetChild.
        Assert.True(content.transform.childCount > 0, "no row");
        return content.transform.GetChild(0).Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void ProfileTabsShowTheAccountAndTheAlertShowsAMessage() {
        using var s = new Scene();
        LogIn(1);
        P.panelInfoUser.SetActive(false);
        P.btnShowInfo();
        Assert.True(P.panelInfoUser.activeSelf);
        // The diamond text comes straight from the "diamond" pref.
        Assert.Equal("900", P.txtDiamond.text);

        P.listPanelProfileTab[0].SetActive(false);
        P.btnShowTabProfile(0);
        Assert.True(P.listPanelProfileTab[0].activeSelf);
        Assert.Equal("0901", P.txtPhoneNumberInfoTab.text);
        // The character-type label reflects the usertype pref: 1 here.
        Assert.Equal("Nhân vật loại 1", GameManager.instance.typeCharacter.transform.GetChild(1).GetComponent<Text>().text);

        P.listTabBaoMatProfile[1].SetActive(false);
        P.btnRemoveSDT.SetActive(false);
        P.btnShowTabProfile(1);
        Assert.True(P.listTabBaoMatProfile[1].activeSelf);
        // The remove-phone button appears because a phone is already stored.
        Assert.True(P.btnRemoveSDT.activeSelf);

        GameManager.instance.panelAlertInformation.SetActive(false);
        P.showAlertInfomationPanel("Xin chào");
        Assert.True(GameManager.instance.panelAlertInformation.activeSelf);
        Assert.Equal("Xin chào", Alert);
    }

    // showPanelTabProfile returns at once while GameManager._isShowGold() is false (the app config's version sets it).
    [Fact]
    public void ProfileOpensWithTheAccountAndLooksUpTheTransferHistoryOfANickname() {
        using var s = new Scene();
        LogIn(0);
        PlayerPrefs.SetInt("version", GameManager.VERSION);
        P.panelTabProfile.SetActive(false);
        P.showPanelTabProfile(0);
        Assert.True(P.panelTabProfile.activeSelf);
        // The account name comes from the "username" pref, and the money text from "diamond", not
        // "gold".
        Assert.Equal("bob01", P.txtAccountNameInfoTab.text);
        Assert.Equal("900", P.txtMoneyInfoTab.text);

        P.nicknameShow = "Ann";
        // The transfer history is looked up for nicknameShow, whichever account is logged in.
        P._historyTransferMoneyUser();
        Assert.Equal("Ann", (string)s.Sent("get_money_change_history")["nickname"]);
    }

    [Fact]
    public void ChangePasswordChecksTheFieldsAndShowsTheReply() {
        using var s = new Scene();
        P.txtMKcu.text = "old";
        P.txtMKmoi.text = "new1";
        P.txtMKmoi_again.text = "new2";
        // The two new-password fields differ, so the check fails locally.
        P.btnChangePassword();
        Assert.Equal("Thông tin bạn nhập không hơp lệ !", Alert);
        // Nothing goes out during 0.3 s of waiting.
        Assert.False(s.WasSent("change_password", 0.3));

        P.txtMKmoi_again.text = "new1";
        P.btnChangePassword();
        var sent = s.Sent("change_password");
        Assert.Equal("old", (string)sent["oldPassword"]);
        Assert.Equal("new1", (string)sent["newPassword"]);
        // A refusal also empties the old-password field.
        s.Receive("change_password", new { status = 1, message = "Sai mật khẩu cũ" }, () => Alert == "Sai mật khẩu cũ");
        Assert.Equal("", P.txtMKcu.text);
    }

    [Fact]
    public void PhoneIsRegisteredWithACode() {
        using var s = new Scene();
        LogIn(0);
        PlayerPrefs.SetString("phone", "");
        // An empty phone field is refused before any request is sent.
        P.btnRegisterPhoneStepOne();
        Assert.Equal("Bạn phải nhập đúng số điện thoại để xác thực", Alert);

        P.txtNhapSoDTXacThuc.text = "0912";
        P.btnRegisterPhoneStepOne();
        Assert.Equal("0912", (string)s.Sent("register_phone")["phone"]);
        P.panelSetpTwo.SetActive(false);
        // Success of step one opens the code step.
        s.Receive("register_phone", new { status = 0 }, () => P.panelSetpTwo.activeSelf);

        P.txtNhapCodeXacThuc.text = "4321";
        // Step two sends the phone kept from step one together with the typed code.
        P.btnRegisterPhoneStepTwo();
        var sent = s.Sent("enter_code_register_phone");
        Assert.Equal("0912", (string)sent["phone"]);
        Assert.Equal("4321", (string)sent["code"]);
        P.btnRemoveSDT.SetActive(false);
        // Confirming the code stores the phone both in the pref and in the profile tab, and shows
        // the remove button.
        s.Receive("enter_code_register_phone", new { status = 0 }, () => P.btnRemoveSDT.activeSelf);
        Assert.Equal("0912", PlayerPrefs.GetString("phone"));
        Assert.Equal("0912", P.txtPhoneNumberInfoTab.text);
    }

    [Fact]
    public void PhoneIsRemovedWithACodeAndEachCodeRequestNamesItsUse() {
        using var s = new Scene();
        LogIn(0);
        // Each code request names its use: 5 removes the phone, 6 adds an agency, 7 removes one, 8
        // creates a gift code.
        P.getOTPRemovePhone();
        Assert.Equal(5, (int)s.Sent("get_otp")["otpType"]);
        // Status 0 shows a fixed message. Any other status shows the server's message.
        s.Receive("get_otp", new { status = 0 }, () => Alert == "Một mã OTP đã gửi về số điện thoại của bạn");
        s.Receive("get_otp", new { status = 2, message = "Chưa có SĐT" }, () => Alert == "Chưa có SĐT");
        P.getOTPAddDaiLy();
        Assert.Equal(6, (int)s.Sent("get_otp")["otpType"]);
        P.getOTPXoaDaiLy();
        Assert.Equal(7, (int)s.Sent("get_otp")["otpType"]);
        P.getOTPCreateGiftCode();
        Assert.Equal(8, (int)s.Sent("get_otp")["otpType"]);

        // An empty code is refused locally.
        P.removePhone();
        Assert.Equal("OTP không hợp lệ", Alert);
        P.inputOTPRemoveSDT.text = "777";
        P.removePhone();
        Assert.Equal("777", (string)s.Sent("delete_phone")["code"]);
        P.btnXacThuc.SetActive(false);
        // Success clears the phone pref and brings back the verify button.
        s.Receive("delete_phone", new { status = 0 }, () => P.btnXacThuc.activeSelf);
        Assert.Equal("", PlayerPrefs.GetString("phone"));
    }

    [Fact]
    public void TransferPreviewTakesTheFeeOnlyFromNonAgencyRecipientsAndAgenciesPayInVnd() {
        using var s = new Scene();
        LogIn(0);
        // The agency list reply adds one row per agency, and those nicknames are later matched
        // against the recipient.
        s.Receive("user_get_agency1_list", new { agency1Infos = new[] { new { nickname = "dl1", phone = "0909" } } },
            () => P.danhSachDaiLyContent.transform.childCount == 1);
        Assert.Equal("dl1", RowText(P.danhSachDaiLyContent, "nickname"));
        P.soDiamondChuyen.text = "500";
        P.tenNguoiNhan.text = "ann";
        // The preview is recomputed while frames run, so time is advanced after each change of
        // field.
        s.Frames(0.05f);
        // For a recipient who is not an agency, a 10 fee is taken: 500 becomes 490.
        Assert.Equal("490", P.quyDoiText.text);
        P.tenNguoiNhan.text = "dl1";
        s.Frames(0.05f);
        // The same 500 to an agency from the list is received in full.
        Assert.Equal("500", P.quyDoiText.text);

        P.tenNguoiNhan.text = "";
        P.listPanelTransferTab[1].SetActive(false);
        // The row's transfer button switches to tab 1, fills in the agency's nickname and locks
        // the field.
        P.danhSachDaiLyContent.transform.GetChild(0).Find("transferDiamondButton").GetComponent<Button>().onClick.Invoke();
        Assert.True(P.listPanelTransferTab[1].activeSelf);
        Assert.Equal("dl1", P.tenNguoiNhan.text);
        Assert.False(P.tenNguoiNhan.enabled);

        // With usertype 1 the amount is computed from the VND and rate fields: 5000 with a rate of
        // 1000 gives 500.
        PlayerPrefs.SetInt("usertype", 1);
        P.vndText.text = "5000";
        P.tyLeText.text = "1000";
        s.Frames(0.05f);
        Assert.Equal("500", P.soDiamondChuyen.text);
    }

    [Fact]
    public void TransferShowsTheFeeAsksACodeAndSendsTheTransferWithIt() {
        using var s = new Scene();
        LogIn(0);
        P.soDiamondChuyen.text = "abc";
        // A non-numeric amount is refused before any dialog.
        P.btnChuyenTien();
        Assert.Equal("Thông tin Không hợp lệ", Alert);

        P.tenNguoiNhan.text = "ann";
        P.soDiamondChuyen.text = "500";
        P.btnChuyenTien();
        // The confirmation shows the fee and the net amount: 500 gives a fee of 10 and 490
        // received.
        Assert.Contains("Phí chuyển: 10\nSố Bon nhận được: 490", GameManager.instance.txtDialogTranferMoney.text);

        // Asking for the code is the step that sends transfer_money. Its success opens the code
        // step.
        P._GetOTPCodeChuyenTien();
        Assert.True(s.WasSent("transfer_money"));
        P.panelStepTwoConfirmTransfer.SetActive(false);
        s.Receive("transfer_money", new { status = 0 }, () => P.panelStepTwoConfirmTransfer.activeSelf);

        P.codeChuyenTienText.text = "1234";
        // The confirm request repeats the recipient and the amount, sent as a number, together
        // with the code.
        P._EnterCodeChuyenTienClick();
        var sent = s.Sent("enter_code_transfer_money");
        Assert.Equal("ann", (string)sent["receiverNickname"]);
        Assert.Equal(500, (long)sent["diamond"]);
        Assert.Equal("1234", (string)sent["code"]);
        s.Receive("enter_code_transfer_money", new { status = 0, message = "Chuyển thành công" }, () => Alert == "Chuyển thành công");
        // Success shows the server's message and empties the recipient field.
        Assert.Equal("", P.tenNguoiNhan.text);
    }

    [Fact]
    public void TransferCodeWithANonNumericAmountHidesTheLoadingOverlay() {
        using var s = new Scene();
        P.tenNguoiNhan.text = "ann";
        P.soDiamondChuyen.text = "abc";
        P.codeChuyenTienText.text = "1234";
        // The amount is parsed on the code step too. Here it fails, and the check confirms that
        // the loading overlay is not left on.
        P._EnterCodeChuyenTienClick();
        Assert.Equal("Thông tin không hợp lệ", Alert);
        Assert.False(GameManager.instance.loadingData.activeSelf);
        Assert.False(s.WasSent("enter_code_transfer_money"));
    }

    [Fact]
    public void SafeTakesDepositsAndGivesWithdrawalsWithACode() {
        using var s = new Scene();
        LogIn(0);
        P.showTransferTab(4);
        // Tab 4 shows the safe balance from the "diamondSafe" pref.
        Assert.Equal("0", P.txtKetSat.text);
        P.setValueKetSat(100);
        Assert.Equal("100", P.guiBonText.text);
        // Putting all the diamonds in fills the field with the full 900 from the pref, replacing
        // the 100 typed before.
        P.setAllValueKetSat();
        P._OkGuiBon();
        Assert.Equal(900, (long)s.Sent("add_diamond_safe")["diamond"]);
        // The reply's diamondSafe, a string, becomes the shown safe balance.
        s.Receive("add_diamond_safe", new { status = 0, diamondSafe = "900" }, () => P.txtKetSat.text == "900");

        P._RutBonGetOtpClick();
        Assert.True(s.WasSent("get_otp_diamond_safe"));
        P.rutBonText.text = "300";
        // A non-numeric code is refused locally.
        P.rutBonOtpText.text = "x";
        P._OkRutBonClick();
        Assert.Equal("Dữ liệu không hợp lệ!", Alert);
        P.rutBonOtpText.text = "55";
        P._OkRutBonClick();
        // Both the amount and the code are sent as numbers.
        var sent = s.Sent("get_diamond_safe");
        Assert.Equal(300, (long)sent["diamond"]);
        Assert.Equal(55, (long)sent["code"]);
        // A non-zero status shows the server's message and leaves the balance unchanged.
        s.Receive("get_diamond_safe", new { status = 3, message = "Sai mã" }, () => Alert == "Sai mã");
        s.Receive("get_diamond_safe", new { status = 0, diamondSafe = "600" }, () => P.txtKetSat.text == "600");
        // A successful withdrawal updates the balance and empties the amount field.
        Assert.Equal("", P.rutBonText.text);
    }

    [Fact]
    public void TransferLogPagesAndShowsNoData() {
        using var s = new Scene();
        LogIn(0);
        P.btnShowTabProfile(4);
        // Opening the tab asks for page 1 with no nickname.
        var sent = s.Sent("get_money_transfer_log");
        Assert.Equal(1, (int)sent["page"]);
        Assert.Null(sent["nickname"]);
        var log = new { toNickname = "ann", diamondRev = 490 };
        s.Receive("get_money_transfer_log", new { totalPage = 2, transferLogInfos = new[] { log } }, () => P.moneyChangeLogContent.transform.childCount == 1);
        Assert.Equal("490", RowText(P.moneyChangeLogContent, "diamondRev"));
        // On page 1 of 2, only the second paging control is shown.
        Assert.False(P.panelActionTransferLog.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(P.panelActionTransferLog.transform.GetChild(1).gameObject.activeSelf);

        // Next and previous move one page at a time: 1 to 2, then back to 1.
        P.nextPageTranserLog();
        Assert.Equal(2, (int)s.Sent("get_money_transfer_log")["page"]);
        P.prevPageTranserLog();
        Assert.Equal(1, (int)s.Sent("get_money_transfer_log")["page"]);
        P.txtNodataTransferLogs.SetActive(false);
        // A reply with no rows shows the no-data text and hides the paging panel.
        s.Receive("get_money_transfer_log", new { transferLogInfos = new object[0] }, () => P.txtNodataTransferLogs.activeSelf);
        Assert.False(P.panelActionTransferLog.activeSelf);
    }

    [Fact]
    public void MoneyChangeHistoryPagesAndShowsNoData() {
        using var s = new Scene();
        LogIn(0);
        P.btnShowTabProfile(3);
        Assert.Equal(1, (int)s.Sent("get_money_change_history")["page"]);
        var row = new { service = "Tài Xỉu", surplusMoney = 800 };
        s.Receive("get_money_change_history", new { totalPage = 3, moneyChangeHistories = new[] { row } },
            () => P.contentMoneyChangeHistory.transform.childCount == 1);
        // The "game" cell shows the service, and "sodu" shows surplusMoney.
        Assert.Equal("Tài Xỉu", RowText(P.contentMoneyChangeHistory, "game"));
        Assert.Equal("800", RowText(P.contentMoneyChangeHistory, "sodu"));

        P.nextHisMoneyUser();
        Assert.Equal(2, (int)s.Sent("get_money_change_history")["page"]);
        P.txtNodataChangeHistory.SetActive(false);
        // A reply with no rows shows the no-data text and hides the paging controls.
        s.Receive("get_money_change_history", new { moneyChangeHistories = new object[0] }, () => P.txtNodataChangeHistory.activeSelf);
        Assert.False(P.panelActionHistoryMoneyUser.activeSelf);
    }

    [Fact]
    public void NicknameLookUpShowsTheAccountLocksItAndLetsTheAdminReset() {
        using var s = new Scene();
        // Usertype 9999 is the one whose look-up shows the admin reset button.
        LogIn(9999);
        P._openChiTietNicknamePanel();
        // The look-up reads the recipient field, which is empty here.
        Assert.Equal("Bạn phải nhập nickname cần tra cứu", Alert);

        P.tenNguoiNhan.text = "ann";
        P._openChiTietNicknamePanel();
        Assert.Equal("ann", (string)s.Sent("get_details_nickname")["nickname"]);
        Assert.True(P.btnResetPassAdmin.activeSelf);
        var info = new { nickname = "Ann", diamond = 5, gold = 6, diamondSafe = 7, userType = 2, state = 0 };
        P.chitTietNicknamePanel.SetActive(false);
        s.Receive("get_details_nickname", new { status = 0, userInfo = info }, () => P.chitTietNicknamePanel.activeSelf);
        // userType 2 gives the level-2 agency label, and state 0 gives the active label. With no
        // phone in the reply, the not-registered text is shown.
        Assert.Equal("DL Cấp 2", P.userTypeText.text);
        Assert.Equal("Đang hoạt động", P.userStateText.text);
        Assert.Equal("Chưa đăng ký SDT", P.phoneText.text);

        P._khoaTaiKhoanButton();
        // Locking sends state 1 for the looked-up nickname.
        Assert.Equal(1, (int)s.Sent("change_user_state")["state"]);
        s.Send("change_user_state", new { status = 0 });
        // After the state change, the same nickname is looked up again, and the new state 1 shows
        // the locked label and the unlock button.
        Assert.Equal("ann", (string)s.Sent("get_details_nickname")["nickname"]);
        s.Receive("get_details_nickname", new { status = 0, userInfo = new { nickname = "Ann", diamond = 5, gold = 6, diamondSafe = 7, userType = 0, state = 1 } },
            () => P.userStateText.text == "Đã bị khóa");
        Assert.True(P.moKhoaTaiKhoanButton.gameObject.activeSelf);

        P.txtPasswordResetPass.text = "newpass";
        P.resetPassUserForAdmin();
        var pass = s.Sent("admin_reset_password");
        // The reset uses the nickname as the reply spelled it, not as it was typed.
        Assert.Equal("Ann", (string)pass["nickname"]);
        Assert.Equal("newpass", (string)pass["password"]);
        P.panelShowResetPhoneForAdmin.SetActive(true);
        s.Receive("admin_reset_phone", new { status = 0, message = "ok" }, () => !P.panelShowResetPhoneForAdmin.activeSelf);

        // A failed look-up shows the message and hides the detail panel, which the earlier reply
        // had opened.
        s.Receive("get_details_nickname", new { status = 1, message = "Không tồn tại" }, () => Alert == "Không tồn tại");
        Assert.False(P.chitTietNicknamePanel.activeSelf);
    }

    [Fact]
    public void VipPointsShowPointsRankAndBonusAndBonusIsAskedFor() {
        using var s = new Scene();
        s.Receive("vip_update_point", new { vipPoint = 37.6, nextVipPoint = 100, vipLevel = 2, vipPointBonus = 15.8 },
            () => P.txtCurrentMaxVip.text == "37/100");
        Assert.Equal(0.376f, P.sliderVipPoint.value, 3);
        // The bonus shows as whole points. The matching amount depends on the level: 15 points at
        // level 2 give 10500, and 2 points at level 4 give 3000.
        Assert.Equal("15 VP", P.txtPointBonus.text);
        Assert.Equal("10500", P.txtSuBonus.text);
        // The next-rank image is the sprite one above the current level: level 2 shows
        // listImgRank[3]. At level 4 it is hidden.
        Assert.Same(P.listImgRank[3], P.imgRankNext.GetComponent<Image>().sprite);
        s.Receive("vip_update_point", new { vipPoint = 5, nextVipPoint = 10, vipLevel = 4, vipPointBonus = 2 },
            () => P.txtSuBonus.text == "3000");
        Assert.False(P.imgRankNext.activeSelf);

        s.Receive("vip_level_up", new { vipLevel = 4 }, () => Alert.StartsWith("Chúc mừng bạn lên cấp Vip Point"));
        P.panelConfirmDoiThuong.SetActive(true);
        // Claiming the bonus sends the request and closes the confirmation panel.
        P.doiThuongVipPoint();
        Assert.True(s.WasSent("vip_get_bonus"));
        Assert.False(P.panelConfirmDoiThuong.activeSelf);
    }

    [Fact]
    public void GameHistoryButtonsAskForTheLookedUpNickname() {
        using var s = new Scene();
        P.nicknameShow = "Ann";
        // The kim cương history from the profile uses the shown nickname and room type 0.
        P._historyKimCuong();
        var sent = s.Sent("mini_kim_cuong_play_history");
        Assert.Equal("Ann", (string)sent["nickname"]);
        Assert.Equal(0, (int)sent["roomType"]);
    }
}
