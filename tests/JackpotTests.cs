/*
 * Checks the jackpot board, the winners list, the event carousel, free spins, the slot screens and
 * the lucky wheel, all driven by server events fed into a Scene and by button handlers on the
 * managers. A single update_mini_game_room_money message both ranks the top jackpot entries on
 * MoneyTopHu and feeds each game's own jackpot text, and the entries ranked depend on the chosen
 * bet ID and money row. Several tests send one event name for two games and check that gameType,
 * or the game that asked last, decides which manager receives it while the other stays untouched.
 * SignIn completes a login first, so screens that require one can open.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JackpotTests {

    /// <summary>
    /// Feeds a successful login reply and waits for LogIn.isLogin. Tests that open a game or
    /// request free spins call this first.
    /// </summary>
    static void SignIn(Scene s) {
        s.Receive("login", new { status = 0, userInfo = new { nickname = "bob", userId = 1, gold = 100, diamond = 5 }, appConfig = new { } },
            () => LogIn.instance.isLogin);
    }

    [Fact]
    public void JackpotAmountsRankCountUpAndReachTheGames() {
        using var s = new Scene();
        var top = MoneyTopHu.instance;
        var first = top.topHuElement[0].GetComponent<TopHuElementInfo>();
        var second = top.topHuElement[1].GetComponent<TopHuElementInfo>();
        // With bet level 1 chosen, the slot manager's jackpot text is expected to read 5,000 out
        // of the six slot35Room amounts, while QuangLacManager shows 7,000.
        SlotMachine3x5Manager.Instance.btnChonMucCuoc(1);
        long[][] plain = { new long[] { 100, 200, 300 }, new long[] { 10, 20, 30 } };
        // Every room has two rows of amounts except slot35Room, which has a single row of six. The
        // condition expects Su Club at the top of the initial board.
        s.Receive("update_mini_game_room_money", new {
            status = 0, miniPokerRoom = new[] { new long[] { 100, 200, 99000 }, new long[] { 10, 20, 30 } }, miniBaCayRoom = plain,
            miniCaoThapRoom = new[] { new long[] { 1, 2, 3, 4, 5 }, new long[] { 1, 2, 3, 4, 5 } }, miniKimCuongRoom = plain,
            miniBomTanRoom = plain, slot35Room = new[] { new long[] { 7000, 8000, 9000, 4000, 5000, 6000 } }
        }, () => first.nameGame.text == "Su Club");
        // Amounts count up over time: 7,000 is not reached after 1 s but is reached by 2.2 s, so
        // the count-up ends between those marks.
        s.Frames(1);
        Assert.NotEqual("7,000", first.moneyHu.text);
        s.Frames(1.2f);
        Assert.Equal("7,000", first.moneyHu.text);
        // The same amount also reaches the fourth child of btnOtherGame[6].
        Assert.Equal("7,000", top.btnOtherGame[6].transform.GetChild(3).GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("5,000", SlotMachine3x5Manager.Instance.txtHu.text);
        Assert.Equal("7,000", QuangLacManager.instance.txtHu.text);

        // Ranking depends on the bet ID as well as the data: with bet ID 2 the leader changes,
        // though no new amounts arrived.
        top.CheckBetID(2);
        Assert.Equal("Mini Poker", first.nameGame.text);
        // Silver amounts (row 1): the single-row Su Club must rank too.
        top.ChangeMoney();
        Assert.Equal("Su Club", first.nameGame.text);
        Assert.Equal("Kỷ Băng Hà", second.nameGame.text);
        // Choosing bet ID 2 again after ChangeMoney keeps Su Club first, so the silver row stays
        // selected across bet changes.
        top.CheckBetID(2);
        Assert.Equal("Su Club", first.nameGame.text);

        top.panelTopHu.SetActive(false);
        top.btnHu();
        Assert.True(top.panelTopHu.activeSelf);
    }

    [Fact]
    public void WinnersListFillsByModeAndCloses() {
        using var s = new Scene();
        var top = MoneyTopHu.instance;
        var list = new { status = 0, noHuInfos = new[] { new { money = 5000, game = "Mini Poker", nickname = "bob", time = "10:00" } } };
        top.topHuListPanel.SetActive(false);
        // Opening the list sends get_no_hu_list and shows the panel before any reply arrives. Each
        // entry in the reply becomes one child of topHuListContent.
        top._showTopHuList();
        s.Sent("get_no_hu_list");
        Assert.True(top.topHuListPanel.activeSelf);
        Transform content = top.topHuListContent.transform;
        s.Receive("get_no_hu_list", list, () => content.childCount == 1);
        Assert.Equal("bob", content.GetChild(0).Find("nickname").GetComponent<Text>().text);
        Assert.Equal("Mini Poker", content.GetChild(0).Find("game").GetComponent<Text>().text);

        // A per-game request for GAME_TYPE_KY_BANG_HA sends service 29, and the rows it fills hide
        // their game cell.
        GameManager.instance.getTopTrungHuGame(Constant.GAME_TYPE_KY_BANG_HA);
        var sent = s.Sent("get_no_hu_list");
        Assert.Equal(29, (int)sent["service"]);
        s.Receive("get_no_hu_list", list, () => content.childCount == 1 && !content.GetChild(0).Find("game").gameObject.activeSelf);

        // getTopTrungHuInGame uses a separate panel: service 26 is sent, and the reply fills
        // topHuListGameContent and opens topHuListGamePanel.
        GameManager.instance.getTopTrungHuInGame(Constant.GAME_TYPE_MINI_BOM_TAN);
        Assert.Equal(26, (int)s.Sent("get_no_hu_list")["service"]);
        top.topHuListGamePanel.SetActive(false);
        s.Receive("get_no_hu_list", list, () => top.topHuListGameContent.transform.childCount == 1);
        Assert.True(top.topHuListGamePanel.activeSelf);
        Assert.Equal("5,000", top.topHuListGameContent.transform.GetChild(0).Find("money").GetComponent<Text>().text);

        // _hideTopHuList closes the shared list panel opened by _showTopHuList.
        top._hideTopHuList();
        Assert.False(top.topHuListPanel.activeSelf);
    }

    [Fact]
    public void EventsFillTheCarouselTurnEveryEightSecondsAndOpenTheirTab() {
        using var s = new Scene();
        var top = MoneyTopHu.instance;
        var tab = GameManager.instance.lstTabEvent[1];
        tab.SetActive(false);
        top.ScollerEvent.SetActive(false);
        // Two entries arrive, one with event 0 and an empty title. The second entry's title lands
        // on lstTabEvent[1].
        var events = new { status = 0, eventInfos = new[] { new { @event = 0, title = "" }, new { @event = 2, title = "Đua top" } } };
        s.Receive("get_event", events, () => tab.activeSelf);
        // The list again: it replaces the slides and their countdown.
        tab.SetActive(false);
        s.Receive("get_event", events, () => tab.activeSelf);
        // After the same list is received twice there are still two slides and countEvent is 2, so
        // the second list replaced the first instead of adding to it.
        Assert.Equal((2, 2), (top.contentImageEvent.transform.childCount, top.countEvent));
        Assert.Equal("Đua top", tab.transform.GetChild(3).GetComponent<Text>().text);
        Assert.True(top.ScollerEvent.activeSelf);
        // The carousel advances one page every eight seconds and wraps: page 1 at 8.5 s, then back
        // to page 0 eight seconds later because there are two slides.
        s.Frames(8.5f);
        Assert.Equal(1, ScrollSnapRect.instance._currentPage);
        s.Frames(8);
        Assert.Equal(0, ScrollSnapRect.instance._currentPage);

        DoProgress.instance.panelEvent.SetActive(false);
        // Clicking a slide's item button opens the event panel and marks that event's tab: child 0
        // of lstTabEvent[1] shows while that of lstTabEvent[0] is hidden.
        top.contentImageEvent.transform.GetChild(1).Find("item").GetComponent<Button>().onClick.Invoke();
        Assert.True(DoProgress.instance.panelEvent.activeSelf);
        Assert.True(tab.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(GameManager.instance.lstTabEvent[0].transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void FreeSpinsGoToTheGameThatAsked() {
        using var s = new Scene();
        SignIn(s);
        var slot = SlotMachine3x5Manager.Instance;
        var suClub = QuangLacManager.instance;
        s.Sent("slot35_get_free_spin"); // kim cương's, as it opens
        slot.panelFreeSpin.SetActive(false);
        // Opening DieuThuyen3x5 requests its free spins with gameType 29 and roomId 3, and the
        // reply fills the slot manager's free-spin panel.
        UIManager.instance.btnGame_DieuThuyen3x5();
        var sent = s.Sent("slot35_get_free_spin");
        Assert.Equal(29, (int)sent["gameType"]);
        Assert.Equal(3, (int)sent["roomId"]);
        s.Receive("slot35_get_free_spin", new { status = 0, freeSpin = new { count = 5 } }, () => slot.panelFreeSpin.activeSelf);
        Assert.Equal("5", slot.txtFreeSpin.text);

        suClub.panelFreeSpin.SetActive(false);
        // Su Club asks with gameType 28 and roomId 0. Its reply of 2 spins must leave the 5
        // already shown by the other game unchanged.
        UIManager.instance.btnGame_SuClub();
        sent = s.Sent("slot35_get_free_spin");
        Assert.Equal(28, (int)sent["gameType"]);
        Assert.Equal(0, (int)sent["roomId"]);
        s.Receive("slot35_get_free_spin", new { status = 0, freeSpin = new { count = 2 } }, () => suClub.panelFreeSpin.activeSelf);
        Assert.Equal("2", suClub.txtFreeSpin.text);
        Assert.Equal("5", slot.txtFreeSpin.text);
    }

    [Fact]
    public void SlotGameOpensOnlyLoggedInWithItsStakeAndSpeed() {
        using var s = new Scene();
        var ui = UIManager.instance;
        var slot = SlotMachine3x5Manager.Instance;
        GameManager.instance.panelAlertInformation.SetActive(false);
        ui.panel_DieuThuyen3x5.SetActive(false);
        // Before SignIn the handler shows the log-in alert and leaves the game panel closed.
        ui.btnGame_DieuThuyen3x5();
        Assert.True(GameManager.instance.panelAlertInformation.activeSelf);
        Assert.Equal("Bạn phải đăng nhập để chơi game !", GameManager.instance.txtContentAlertInfo.text);
        Assert.False(ui.panel_DieuThuyen3x5.activeSelf);

        SignIn(s);
        // Opening resets the stake and the speed: isSieuToc is cleared, the silver stake panel
        // shows, and the first stake button's marker shows again.
        slot.isSieuToc = true;
        slot.panelMucCuoc_Silver.SetActive(false);
        slot.btnMucCuoc[0].transform.GetChild(0).gameObject.SetActive(false);
        ui.btnGame_DieuThuyen3x5();
        Assert.True(ui.panel_DieuThuyen3x5.activeSelf);
        Assert.True(slot.panelMucCuoc_Silver.activeSelf);
        Assert.False(slot.panelMucCuoc_Gold.activeSelf);
        Assert.True(slot.btnMucCuoc[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(slot.isSieuToc);

        // Once the stored version equals GameManager.VERSION, the gold stake panel opens instead
        // of silver.
        PlayerPrefs.SetInt("version", GameManager.VERSION);
        ui.btnGame_DieuThuyen3x5();
        Assert.True(slot.panelMucCuoc_Gold.activeSelf);
        Assert.False(slot.panelMucCuoc_Silver.activeSelf);
    }

    [Fact]
    public void SlotResultsAndHistoriesGoByGameType() {
        using var s = new Scene();
        var slot = SlotMachine3x5Manager.Instance;
        var suClub = QuangLacManager.instance;
        // gameType 29 routes a spin result to SlotMachine3x5Manager and 28 routes it to
        // QuangLacManager. Each slotMachines value indexes slotImage, so the leading 2 puts
        // slotImage[2] into slotElement[0].
        s.Receive("slot35_start", new { status = 0, gameType = 29, slotMachines = new[] { 2, 0, 1 }, moneyWin = 1500 },
            () => slot.txtMoneyWin.text == "1,500");
        Assert.Same(slot.slotImage[2], slot.slotElement[0].GetComponent<Image>().sprite);
        s.Receive("slot35_start", new { status = 0, gameType = 28, slotMachines = new[] { 1 }, moneyWin = 800 },
            () => suClub.txtMoneyWin.text == "800");
        // The second result leaves the first game's win text at 1,500, so results for one game
        // never touch the other.
        Assert.Equal("1,500", slot.txtMoneyWin.text);
        GameManager.instance.panelAlertInformation.SetActive(false);
        // A refused spin with gameType 29 shows its message in the shared alert.
        s.Receive("slot35_start", new { status = 1, gameType = 29, message = "Không đủ tiền" }, () => GameManager.instance.panelAlertInformation.activeSelf);
        Assert.Equal("Không đủ tiền", GameManager.instance.txtContentAlertInfo.text);

        ProfileUser.Instance.nicknameShow = "bob";
        slot.panelHistory.SetActive(false);
        // _historyTamQuoc asks for the gameType 29 log with the profile's nicknameShow and opens
        // the slot history panel.
        ProfileUser.Instance._historyTamQuoc();
        var sent = s.Sent("get_slot35_log");
        Assert.Equal("bob", (string)sent["nickname"]);
        Assert.Equal(29, (int)sent["gameType"]);
        Assert.True(slot.panelHistory.activeSelf);
        var log = new[] { new { session = "#12", time = "10:00", bet = 1000, receiveMoney = 2000 } };
        s.Receive("get_slot35_log", new { status = 0, gameType = 29, totalPage = 1, slot35Logs = log }, () => slot.contentHistory.transform.childCount == 1);
        Assert.Equal("2,000", slot.contentHistory.transform.GetChild(0).Find("nhan").GetComponent<Text>().text);
        // The same log with gameType 28 fills QuangLacManager's history instead.
        s.Receive("get_slot35_log", new { status = 0, gameType = 28, totalPage = 1, slot35Logs = log }, () => suClub.contentHistory.transform.childCount == 1);
    }

    [Fact]
    public void LuckyWheelShowsTheWinAndTheSpinsLeft() {
        using var s = new Scene();
        var wheel = WheelManager.instance;
        wheel.panelResult.SetActive(false);
        // luckySpinLeft goes into the shared GameManager counter with the Lượt suffix, and
        // moneyWin goes into the wheel's result text with separators.
        s.Receive("lucky_spin_start", new { status = 0, moneyWin = 50000, luckySpinLeft = 2 }, () => wheel.panelResult.activeSelf);
        Assert.Equal("2 Lượt", GameManager.instance.txtTotalLuckWheel.text);
        Assert.Equal("50,000", wheel.txtResult.text);
        GameManager.instance.panelAlertInformation.SetActive(false);
        s.Receive("lucky_spin_start", new { status = 1, message = "Hết lượt quay" }, () => GameManager.instance.panelAlertInformation.activeSelf);
        Assert.Equal("Hết lượt quay", GameManager.instance.txtContentAlertInfo.text);
    }
}
