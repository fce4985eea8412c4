/*
 * Plays the bom tấn and kim cương slot games through their managers and the test Scene: a spin
 * request is sent, the result is fed in, and Frames checks which reel cells, win lines and money
 * texts are visible at set moments. Bom tấn reads its cell and bonus sprites from GameManager, so
 * BomTanScene first sets the scroll index arrays the reels use. Kim cương keeps its line choice,
 * bet, room type and fast and auto modes in KimCuongManager, and each spin request carries them.
 * The history, free-spin and jackpot tests follow the same request-then-reply pattern, and a
 * closing test checks the line and bonus button components on their own.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The slot mini games bom tấn and kim cương.
public class SlotTests {

    /// <summary>
    /// Each slot value is the index of its sprite in sprItems, each bonus value indexes sprBonus,
    /// and both win lines are highlighted in turn.
    /// </summary>
    static readonly object bomTanResult = new {
        status = 0, slotMachines = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }, bonus = new[] { 1, 2 }, winLines = new[] { 3, 5 },
        baseMoneyWin = 1000, totalBounusMoneyWin1 = 0, totalBounusMoneyWin2 = 500
    };

    static Scene BomTanScene() {
        var s = new Scene();
        // as GameManager.updateData does at log-in
        GameManager.instance.indexScrollRectItems = new int[3];
        // Two entries, matching the two bonus values a result carries.
        GameManager.instance.indexScrollRectBonus = new int[2];
        return s;
    }

    static string Tmp(GameObject g) => g.GetComponent<TextMeshProUGUI>().text;

    [Fact]
    public void BomTanSpinsStopsTheReelsShowsTheWinLinesAndBonusOrARefusal() {
        using var s = BomTanScene();
        var gm = GameManager.instance;
        BomTanManager.instance._BatDauQuay();
        s.Sent("mini_bom_tan_start");
        // While the reply is awaited, the auto button's active image is hidden.
        Assert.False(BomTanManager.instance.btnTuQuayActive.activeSelf);

        // Receiving a result hides the cells to spin them. The last cell going dark marks the
        // start.
        s.Receive("mini_bom_tan_start", bomTanResult, () => !gm.diamondElement[8].activeSelf);
        Assert.Same(gm.sprItems[4], gm.diamondElement[4].GetComponent<Image>().sprite);
        Assert.True(BomTanManager.instance.btnTuQuayActive.activeSelf);
        // The reels stop left to right: at 1.2 s cell 0 is back but cell 2 is not. By 1.7 s cell 2
        // is back, the base win is shown and the first win line is highlighted.
        s.Frames(1.2f);
        Assert.True(gm.diamondElement[0].activeSelf);
        Assert.False(gm.diamondElement[2].activeSelf);
        s.Frames(0.5f);
        Assert.True(gm.diamondElement[2].activeSelf);
        Assert.Equal("1,000", Tmp(gm.txtMoneyWinBomTan[0]));
        Assert.True(gm.lstSprResutWinlLine[3].activeSelf);
        Assert.False(gm.lstSprResutWinlLine[5].activeSelf);
        // About 1.1 s later the highlight moves to the next win line. By then the bonus sprite and
        // bonus win are shown, and the base win is hidden.
        s.Frames(1.1f);
        Assert.False(gm.lstSprResutWinlLine[3].activeSelf);
        Assert.True(gm.lstSprResutWinlLine[5].activeSelf);
        Assert.Same(gm.sprBonus[2], gm.bonusElement[1].GetComponent<Image>().sprite);
        Assert.Equal("500", Tmp(gm.txtMoneyWinBomTan[2]));
        Assert.False(gm.txtMoneyWinBomTan[0].activeSelf);
        // Without auto mode, no new spin is requested.
        Assert.False(s.WasSent("mini_bom_tan_start"));

        BomTanManager.instance._BatDauQuay();
        gm.panelAlertInformation.SetActive(false);
        s.Receive("mini_bom_tan_start", new { status = 1, message = "Không đủ tiền" }, () => gm.panelAlertInformation.activeSelf);
        Assert.Equal("Không đủ tiền", gm.txtContentAlertInfo.text);
        // A refused spin restores the auto button just as a result does.
        Assert.True(BomTanManager.instance.btnTuQuayActive.activeSelf);
    }

    [Fact]
    public void BomTanFastModeHalvesTheSpinAndAutoModeAsksForTheNext() {
        using var s = BomTanScene();
        var gm = GameManager.instance;
        BomTanManager.instance.btnSieuToc();
        BomTanManager.instance.btnTuQuay();
        BomTanManager.instance._BatDauQuay();
        s.Sent("mini_bom_tan_start");
        s.Receive("mini_bom_tan_start", bomTanResult, () => !gm.diamondElement[8].activeSelf);
        // Fast mode stops the reels and shows the win by 0.9 s instead of 1.7 s, and auto mode
        // then sends the next spin.
        s.Frames(0.9f);
        Assert.True(gm.diamondElement[2].activeSelf);
        Assert.True(gm.txtMoneyWinBomTan[0].activeSelf);
        s.Sent("mini_bom_tan_start", 2);
    }

    [Fact]
    public void BomTanHistoryAsksForTheUsersPageAndShowsTheResultLabels() {
        using var s = new Scene();
        var gm = GameManager.instance;
        gm.panelHisroryMiniBomTan.SetActive(false);
        ProfileUser.Instance.nicknameShow = "bob";
        ProfileUser.Instance._historyBom();
        var req = s.Sent("mini_bom_tan_play_history");
        Assert.Equal("bob", (string)req["nickname"]);
        Assert.Equal(1, (int)req["page"]);
        Assert.True(gm.panelHisroryMiniBomTan.activeSelf);

        var table = gm.panelHisroryMiniBomTan.transform.GetChild(0).GetChild(0).GetChild(0);
        var rows = new[] { 0, 1, 2 }.Select(r => new { session = "#" + r, time = "10:00", bet = 10000, result = r, receiveMoney = 0, surplusMoney = 50000 });
        // The three result codes 0, 1 and 2 map in order to the three labels checked below.
        s.Receive("mini_bom_tan_play_history", new { status = 0, totalPage = 2, miniBomTanPlayHistories = rows }, () => table.childCount == 3);
        string Cell(int i, string name) => table.GetChild(i).Find(name).GetComponent<Text>().text;
        Assert.Equal(new[] { "Không trúng", "Nổ hũ", "Trúng" }, new[] { 0, 1, 2 }.Select(i => Cell(i, "ketqua")));
        Assert.False(gm.panelActionHisBomTan.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(gm.panelActionHisBomTan.transform.GetChild(1).gameObject.activeSelf);
    }

    static string Lines(KimCuongManager k) => k._btnDongDatCuoc.transform.GetChild(0).GetComponent<Text>().text;

    [Fact]
    public void KimCuongChoosesLinesAndChangesTheStakeAndRoom() {
        using var s = new Scene();
        var k = KimCuongManager.instance;
        Assert.Equal("20", Lines(k));
        // RemoveAll empties the selection, 20 by default, and marks button 3 of the choice row.
        k.RemoveAll(3);
        Assert.Equal("0", Lines(k));
        Assert.True(k.listBtnDongDatDuoc[3].transform.GetChild(0).gameObject.activeSelf);
        k.ChoseChan(1);
        // Choosing even lines gives 10 of the 20.
        Assert.Equal("10", Lines(k));
        var twin = k.panelButtonDongDatCuocElement[4];
        twin.tag = "image";
        k.ChoseLe(0);
        Assert.True(twin.transform.GetChild(1).gameObject.activeSelf);
        k.Click(1);
        Assert.Equal("11", Lines(k));
        k.Click(4);
        Assert.Equal("10", Lines(k));
        Assert.True(twin.transform.GetChild(0).gameObject.activeSelf);

        k.ChangeBet(2);
        k.ChangeRoom();
        Assert.True(k._btnChangeRoomType.transform.GetChild(0).gameObject.activeSelf);
        k.btnHistory();
        Assert.Equal(1, (int)s.Sent("mini_kim_cuong_play_history")["roomType"]);
        k.btnQuay();
        var spin = s.Sent("mini_kim_cuong_start");
        Assert.Equal(2, (int)spin["roomId"]);
        // The sent list keeps the order of selection: the even lines without 4, then 1, added
        // last. The room id follows the bet index 2.
        Assert.Equal(new[] { 0, 2, 6, 8, 10, 12, 14, 16, 18, 1 }, spin["choiceLines"].Select(l => (int)l));
    }

    static readonly object kimCuongResult = new {
        status = 0, slotMachines = new[] { 1, 2, 3, 1, 2, 3, 1, 2, 3 }, winSlot = new string[0],
        linesWin = new[] { new { line = 3, positions = new[] { 0, 7, 2 } } }, moneyWin = 5000, result = 0
    };

    [Fact]
    public void KimCuongSpinsShowsTheReelsWinLinesAndMoneyOrARefusal() {
        using var s = new Scene();
        var k = KimCuongManager.instance;
        var gm = GameManager.instance;
        k.RemoveAll(3);
        gm.panelAlertInformation.SetActive(false);
        k.btnQuay();
        Assert.True(gm.panelAlertInformation.activeSelf);
        // With no line chosen, the spin is refused locally and nothing is sent.
        Assert.Equal("Bạn chưa chọn Line", gm.txtContentAlertInfo.text);
        Assert.False(s.WasSent("mini_kim_cuong_start"));

        k.ChoseAll(2);
        k.btnQuay();
        var spin = s.Sent("mini_kim_cuong_start");
        Assert.Equal(0, (int)spin["roomId"]);
        // Choosing all lines sends all 20. With no bet chosen, the room is 0.
        Assert.Equal(20, spin["choiceLines"].Count());
        s.Receive("mini_kim_cuong_start", kimCuongResult, () => !k.diamondElement[0].activeSelf);
        // Each slot value indexes diamondImage: the value 3 in cell 2 shows diamondImage[3].
        Assert.Same(k.diamondImage[3], k.diamondElement[2].GetComponent<Image>().sprite);
        s.Frames(1.2f);
        Assert.True(k.diamondElement[8].activeSelf);
        Assert.True(k.btnDuongElement[3].transform.GetChild(1).gameObject.activeSelf);
        s.Frames(1f);
        Assert.True(k.txtMoneyWin.gameObject.activeSelf);
        Assert.Equal("+5,000", k.txtMoneyWin.text);

        k.btnQuay();
        s.Sent("mini_kim_cuong_start");
        gm.panelAlertInformation.SetActive(false);
        s.Receive("mini_kim_cuong_start", new { status = 1, message = "Không đủ tiền" }, () => gm.panelAlertInformation.activeSelf);
        Assert.Equal("Không đủ tiền", gm.txtContentAlertInfo.text);
    }

    [Fact]
    public void KimCuongAutoSpinsByItselfAndFastModeShortensTheReels() {
        using var s = new Scene();
        var k = KimCuongManager.instance;
        k.btnQuayNhanh();
        Assert.True(k._btnQuayNhanh.transform.GetChild(0).gameObject.activeSelf);
        // Turning auto on sends a spin at once.
        k.btnTuQuay();
        Assert.True(k._btnTuQuay.transform.GetChild(0).gameObject.activeSelf);
        s.Sent("mini_kim_cuong_start");
        s.Receive("mini_kim_cuong_start", kimCuongResult, () => !k.diamondElement[0].activeSelf);
        // With fast mode, the money shows within 1.4 s, and auto then sends the next spin.
        s.Frames(1.4f);
        Assert.True(k.txtMoneyWin.gameObject.activeSelf);
        s.Sent("mini_kim_cuong_start");
    }

    [Fact]
    public void KimCuongAutoToggledMidSpinWaitsForTheReels() {
        using var s = new Scene();
        var k = KimCuongManager.instance;
        k.btnQuay();
        s.Sent("mini_kim_cuong_start");
        // Auto on, off and on again while the result is awaited: no second spin until the reels stop.
        k.btnTuQuay();
        k.btnTuQuay();
        // The spin button stays disabled while the result is awaited.
        Assert.False(k._btnQuay.GetComponent<Button>().enabled);
        k.btnTuQuay();
        Assert.False(s.WasSent("mini_kim_cuong_start"));
        s.Receive("mini_kim_cuong_start", kimCuongResult, () => !k.diamondElement[0].activeSelf);
        // Auto ends on after three presses, so exactly one spin follows once the reels stop.
        s.Sent("mini_kim_cuong_start");
    }

    [Fact]
    public void KimCuongHistoryFillsTheRowsAndCloseLeavesTheRoom() {
        using var s = new Scene();
        var k = KimCuongManager.instance;
        var gm = GameManager.instance;
        gm.panelHistoryKimCuong.SetActive(false);
        k.btnHistory();
        var req = s.Sent("mini_kim_cuong_play_history");
        Assert.Equal(0, (int)req["roomType"]);
        Assert.Equal(1, (int)req["page"]);
        Assert.True(gm.panelHistoryKimCuong.activeSelf);
        var row = new { session = "#7", bet = 100, numberLineChoiced = 20, time = "10:00", result = "Thắng", receiveMoney = 5000, surplusMoney = 90000 };
        s.Receive("mini_kim_cuong_play_history", new { status = 0, totalPage = 1, miniKimCuongPlayHistories = new[] { row } }, () => k.contentHistory.transform.childCount == 1);
        // The "tiendat" cell is the bet times the chosen lines: 100 × 20 = 2,000.
        Assert.Equal("2,000", k.contentHistory.transform.GetChild(0).Find("tiendat").GetComponent<Text>().text);
        // With a single page, the second paging control is hidden.
        Assert.False(k.panelActionHistory.transform.GetChild(1).gameObject.activeSelf);

        k.gameObject.SetActive(false);
        ProfileUser.Instance.nicknameShow = "bob";
        // The profile history button reactivates the hidden manager and asks with the shown
        // nickname.
        ProfileUser.Instance._historyKimCuong();
        Assert.True(k.gameObject.activeSelf);
        Assert.Equal("bob", (string)s.Sent("mini_kim_cuong_play_history")["nickname"]);

        var panel = GameObject.Find("PanelKimCuong");
        // Closing hides the given panel and tells the server the room is left.
        k.Close(panel);
        Assert.False(panel.activeSelf);
        Assert.True(s.WasSent("mini_kim_cuong_leave_room"));
    }

    [Fact]
    public void KimCuongFreeSpinsAndTheJackpotsOfBothGames() {
        using var s = new Scene();
        var k = KimCuongManager.instance;
        // the game asks as it opens (Start) and as a room is chosen
        Assert.Equal(25, (int)s.Sent("slot35_get_free_spin")["gameType"]);
        k.panelFreeSpin.SetActive(false);
        k.panelEvent.SetActive(false);
        var events = new[] { new { bet = 1000, isJackpotEvent = 1, jackpot = 777 } };
        s.Receive("slot35_get_free_spin", new { status = 0, freeSpin = new { count = 3 }, jackpotEventInfos = events }, () => k.panelFreeSpin.activeSelf);
        Assert.Equal("3", k.txtFreeSpin.text);
        Assert.True(k.panelEvent.activeSelf);
        // The event's bet of 1000 belongs to room 1, so only that room is scaled up and room 0
        // stays at zero.
        Assert.Equal(Vector3.one, k.lstRoomEvent[1].transform.localScale);
        Assert.Equal(new Vector3(0, 0, 0), k.lstRoomEvent[0].transform.localScale);

        long[][] Room(long a) => new[] { new[] { a, a * 10, a * 100 }, new[] { a, a, a } };
        var hu = new {
            status = 0, miniPokerRoom = Room(1), miniBaCayRoom = Room(1), miniCaoThapRoom = Room(1),
            miniKimCuongRoom = Room(2000), miniBomTanRoom = Room(3000), slot35Room = new[] { new long[] { 1, 2, 3, 4, 5, 6 } }
        };
        var bomTanHu = BomTanManager.instance.transform.Find("txtHu").GetComponent<TextMeshProUGUI>();
        // Both games show room 0's jackpot from their own first row: 2,000 and 3,000.
        s.Receive("update_mini_game_room_money", hu, () => k.txtHu.text == "2,000");
        Assert.True(s.RunUntil(() => bomTanHu.text == "3,000"));
        k.ChangeBet(1);
        var sent = s.Sent("slot35_get_free_spin");
        Assert.Equal(25, (int)sent["gameType"]);
        Assert.Equal(1, (int)sent["roomId"]);
        // Bet 1 asks for free spins for room 1, and the jackpot text moves to that room's value:
        // 2000 × 10 = 20,000.
        Assert.True(s.RunUntil(() => k.txtHu.text == "20,000"));
    }

    [Fact]
    public void LineAndBonusTogglesSwitchTheirState() {
        using var s = new Scene();
        var g = GameObject.Find("ButtonLine");
        var line = g.AddComponent<ButtonLineObj>();
        line.imgActive = g.transform.Find("on").gameObject;
        line.imgDeActive = g.transform.Find("off").gameObject;
        var bonus = g.AddComponent<ButtonBonusObj>();
        bonus.isChoose = true;
        // One frame runs the components' start-up: the bonus choice is cleared and the line's
        // inactive image is hidden.
        s.Frames(0.1f);
        Assert.False(bonus.isChoose);
        Assert.False(line.imgDeActive.activeSelf);
        // Each line click swaps which of the two images is shown.
        line.btnClick();
        Assert.False(line.imgActive.activeSelf);
        Assert.True(line.imgDeActive.activeSelf);
        line.btnClick();
        Assert.True(line.imgActive.activeSelf);
        bonus.btnClick();
        bonus.btnClick();
        // Two clicks from the cleared state leave the bonus chosen.
        Assert.True(bonus.isChoose);
    }
}
