/*
 * Drives the mini poker and mini ba cây screens of GameManager through a test Scene: button
 * handlers are called directly, the request each one sends is read back with Sent, and server
 * replies are fed in with Receive. Frames then advances time so the card reveal, the win display
 * and the automatic next spin can be checked at set moments. All tests share the GameManager and
 * ProfileUser singletons, so each one resets the panels it checks before acting, and a panel it
 * later finds active can only have been opened by the reply. Amounts feeds the same jackpot table
 * that a log-in would bring.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Mini poker and mini ba cây: rooms, spins, auto and fast reveals, history, free spins and jackpot amounts.
public class MiniCardTests {

    static GameManager G => GameManager.instance;
    /// <summary>
    /// A card that has not been turned yet has no sprite, so Null here means the card is still face
    /// down.
    /// </summary>
    static Sprite Face(GameObject card) => card.GetComponent<Image>().sprite;
    /// <summary>
    /// Zero-win replies for tests where only the reveal timing matters. Each card id is also the
    /// index of its sprite in lstCard, so card 5 ends up showing lstCard[5].
    /// </summary>
    static readonly object Poker = new { status = 0, cards = new[] { 1, 2, 3, 4, 5 }, result = 0, moneyWin = 0 };
    static readonly object BaCay = new { status = 0, cards = new[] { 7, 8, 9 }, result = 0, moneyWin = 0 };

    // The jackpots of every game, as after a log-in: room r of a game starting at a holds a + r.
    static void Amounts(Scene s, Func<bool> shown) {
        // The first row holds one jackpot per room id, so Room(1000)[0][2] is 1002. The second row
        // is all zeros.
        long[][] Room(long a) => new[] { new[] { a, a + 1, a + 2, a + 3, a + 4, a + 5 }, new long[6] };
        s.Receive("update_mini_game_room_money", new {
            status = 0, miniPokerRoom = Room(1000), miniBaCayRoom = Room(2000), miniCaoThapRoom = Room(3000),
            miniKimCuongRoom = Room(4000), miniBomTanRoom = Room(5000), slot35Room = Room(6000)
        }, shown);
    }

    [Fact]
    public void PokerSpinTurnsTheFiveCardsAndShowsTheWinForAWhile() {
        using var s = new Scene();
        // With no bet chosen, the spin goes to room 0.
        G.eventToServerMiniPoker();
        Assert.Equal(0, (int)s.Sent("mini_poker_start")["roomId"]);

        // The win panel is hidden first, so finding it active later proves that the reply opened
        // it.
        G.panelWinMiniPoker.SetActive(false);
        s.Receive("mini_poker_start", new { status = 0, cards = new[] { 1, 2, 3, 4, 5 }, result = 4, moneyWin = 1500 },
            () => G.checkCardAnimMiniPoker);
        // Timing trace: at 2.6 s the fourth card (id 4) is face up and the fifth is not, and the
        // win is still hidden.
        s.Frames(2.6f);
        Assert.Same(G.lstCard[4], Face(G.allCardChildMiniPoker[3]));
        Assert.Null(Face(G.allCardChildMiniPoker[4]));
        Assert.False(G.panelWinMiniPoker.activeSelf);
        // At 3.1 s in all, the fifth card turns and the win panel opens together.
        s.Frames(0.5f);
        Assert.Same(G.lstCard[5], Face(G.allCardChildMiniPoker[4]));
        Assert.True(G.panelWinMiniPoker.activeSelf);
        // Result 4 selects this hand label, and moneyWin 1500 is shown with a plus sign and a
        // thousands separator.
        Assert.Equal("Cù lũ", G.txtCongratulationMiniPoker.text);
        Assert.Equal("+1,500", G.txtAddMoneyMiniPoker.text);
        // Two seconds later, both the panel and the money text are hidden again.
        s.Frames(2f);
        Assert.False(G.panelWinMiniPoker.activeSelf);
        Assert.False(G.txtAddMoneyMiniPoker.gameObject.activeSelf);
    }

    [Fact]
    public void BaCaySpinTurnsTheThreeCardsAndShowsTheWinForAWhile() {
        using var s = new Scene();
        G.eventToServerMini3Cay();
        Assert.Equal(0, (int)s.Sent("mini_ba_cay_start")["roomId"]);

        // Both win texts are hidden first, so that their showing up can be credited to the reply.
        G.txtCongratulationMini3Cay.gameObject.SetActive(false);
        G.txtAddMoneyMini3Cay.gameObject.SetActive(false);
        s.Receive("mini_ba_cay_start", new { status = 0, cards = new[] { 7, 8, 9 }, result = 5, moneyWin = 2500 },
            () => G.checkCardAnimMini3Cay);
        // Three cards reveal sooner than five: by 2.1 s the last card (id 9) is up and the win
        // texts are already shown.
        s.Frames(2.1f);
        Assert.Same(G.lstCard[9], Face(G.allCardChildMini3Cay[2]));
        Assert.True(G.txtCongratulationMini3Cay.gameObject.activeSelf);
        // Result 5 selects this points label, and 2500 becomes "+2,500".
        Assert.Equal("10 điểm", G.txtCongratulationMini3Cay.text);
        Assert.Equal("+2,500", G.txtAddMoneyMini3Cay.text);
        s.Frames(2f);
        Assert.False(G.txtCongratulationMini3Cay.gameObject.activeSelf);
        Assert.False(G.txtAddMoneyMini3Cay.gameObject.activeSelf);
    }

    [Fact]
    public void RefusedSpinsShowTheServerMessage() {
        using var s = new Scene();
        // Both games take the same path: a non-zero status puts the server's message into the
        // shared alert.
        foreach (var ev in new[] { "mini_poker_start", "mini_ba_cay_start" }) {
            G.panelAlertInformation.SetActive(false);
            s.Receive(ev, new { status = 1, message = "Không đủ tiền " + ev }, () => G.panelAlertInformation.activeSelf);
            Assert.Equal("Không đủ tiền " + ev, G.txtContentAlertInfo.text);
        }
        // A refused spin never sets either animation flag.
        Assert.False(G.checkCardAnimMiniPoker || G.checkCardAnimMini3Cay);
    }

    [Fact]
    public void HistoriesAskForTheNicknameAndFillTheRows() {
        using var s = new Scene();
        // The history request carries nicknameShow, not the logged-in account, and always asks for
        // page 1.
        ProfileUser.Instance.nicknameShow = "bob";
        G.panelHistoryMiniPoker.SetActive(false);
        ProfileUser.Instance._historyMiniPocker();
        var ask = s.Sent("mini_poker_play_history");
        Assert.Equal("bob", (string)ask["nickname"]);
        Assert.Equal(1, (int)ask["page"]);
        Assert.True(G.panelHistoryMiniPoker.activeSelf);
        // One row reused for both games. Only the fields the rows display are filled.
        var play = new { session = "#77", time = "10:00", bet = 1000, result = 3, receiveMoney = 5000, surplusMoney = 90000 };
        s.Receive("mini_poker_play_history", new { status = 0, totalPage = 2, miniPokerPlayHistories = new[] { play } },
            () => G.contentHistoryMiniPoker.transform.childCount == 1);
        var shown = G.contentHistoryMiniPoker.transform.GetChild(0).GetComponent<PokerHistoryElement>();
        Assert.Equal("#77", shown.txtPhien.text);
        // Result 3 is shown as this hand label, and surplusMoney 90000 is shown with a separator.
        Assert.Equal("Tứ quý", shown.txtKetQua.text);
        Assert.Equal("90,000", shown.txtSoDu.text);
        // On page 1 of 2, the first action child is hidden and the second is shown.
        Assert.False(G.panelActionHistoryMiniPoker.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(G.panelActionHistoryMiniPoker.transform.GetChild(1).gameObject.activeSelf);

        G.panelHitoryMini3Cay.SetActive(false);
        ProfileUser.Instance._historyMiniBaCay();
        Assert.Equal("bob", (string)s.Sent("mini_ba_cay_play_history")["nickname"]);
        Assert.True(G.panelHitoryMini3Cay.activeSelf);
        s.Receive("mini_ba_cay_play_history", new { status = 0, totalPage = 1, miniBaCayPlayHistories = new[] { play } },
            () => G.contentHistoryMini3Cay.transform.childCount == 1);
        // The ba cây row shows the bet as "tiendat", so 1000 becomes "1,000".
        Assert.Equal("1,000", G.contentHistoryMini3Cay.transform.GetChild(0).Find("tiendat").GetComponent<Text>().text);
        // A page whose first session is the one kept (none yet, so 0) leaves the rows shown.
        var kept = new { session = "0", time = "10:05", bet = 2000, result = 0, receiveMoney = 0, surplusMoney = 88000 };
        s.Receive("mini_ba_cay_play_history", new { status = 0, totalPage = 2, miniBaCayPlayHistories = new[] { kept } },
            () => G.panelActionHistory3Cay.transform.GetChild(1).gameObject.activeSelf);
        // The row from the earlier reply is still the only one.
        Assert.Equal(1, G.contentHistoryMini3Cay.transform.childCount);
    }

    [Fact]
    public void FreeSpinsAndJackpotEventsShowOnTheirRooms() {
        using var s = new Scene();
        // The poker jackpot text shows room 0's amount until a bet is chosen.
        Amounts(s, () => G.txtQuyThuong.text == "1,000");
        s.Sent("slot35_get_free_spin"); // kim cương's, as it opens
        // Changing the poker bet asks again for free spins, with the poker game type and the new
        // bet as the room id.
        G.ChangeBetMiniPoker(2);
        var ask = s.Sent("slot35_get_free_spin");
        Assert.Equal(Constant.GAME_TYPE_MINI_POKER, (int)ask["gameType"]);
        Assert.Equal(2, (int)ask["roomId"]);
        G.panelFreeSpinMiniPoker.SetActive(false);
        // The first event is a multiplier event for room 0 and the second is a jackpot event for
        // room 1. Room 2 has no event.
        var events = new object[] {
            new { bet = 100, isJackpotEvent = 0, multiplier = 2, nextEvent = 5 },
            new { bet = 1000, isJackpotEvent = 1, jackpot = 500000 } };
        s.Receive("slot35_get_free_spin", new { status = 0, freeSpin = new { count = 3 }, jackpotEventInfos = events },
            () => G.panelFreeSpinMiniPoker.activeSelf);
        Assert.Equal("3", G.txtFreeSpinMiniPoker.text);
        var rooms = G.lstRoomEventMiniPoker;
        // The multiplier event shows "X" with its multiplier and the number of jackpots before it
        // starts, taken from nextEvent.
        Assert.Equal("<color=#ffcc00>X2</color> sau <color=#96FF00>5</color> hũ", rooms[0].transform.GetChild(1).GetComponent<Text>().text);
        Assert.Equal("500,000", rooms[1].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text);
        // A room with an event is scaled to 1, and a room without one is scaled to 0.
        Assert.Equal(1f, rooms[1].transform.localScale.x);
        Assert.Equal(0f, rooms[2].transform.localScale.x);

        // A count of 0 and no event list hide both the free-spin panel and the event panel, and
        // the counter reads "0".
        s.Receive("slot35_get_free_spin", new { status = 0, freeSpin = new { count = 0 } }, () => !G.panelFreeSpinMiniPoker.activeSelf);
        Assert.Equal("0", G.txtFreeSpinMiniPoker.text);
        Assert.False(G.panelEventMiniPoker.activeSelf);
    }

    [Fact]
    public void ChosenRoomsShowTheirJackpotsAndGoWithTheSpins() {
        using var s = new Scene();
        // Cao tháp's room is chosen before the jackpots arrive, so its text shows room 2: 3000 + 2
        // = 3002.
        G.JoinRoomMiniCaoThap(2);
        Amounts(s, () => G.txtQuyThuongCaoThap.text == "3,002");
        // Bet index 1 for poker shows 1001, and bet index 2 for ba cây shows 2002. The bet index
        // is the room id.
        G.ChangeBetMiniPoker(1);
        G.ChangeRoomMiniPoker();
        G.ChangeBetMini3Cay(2);
        G.ChangeRoomMini3Cay();
        Assert.True(s.RunUntil(() => G.txtQuyThuong.text == "1,001" && G.txtMoneyMini3Cay.text == "2,002"));
        G.eventToServerMiniPoker();
        var poker = s.Sent("mini_poker_start");
        Assert.Equal(1, (int)poker["roomId"]);
        // After ChangeRoom, both spins carry roomType 1, while the room id still follows the bet.
        Assert.Equal(1, (int)poker["roomType"]);
        G.eventToServerMini3Cay();
        var baCay = s.Sent("mini_ba_cay_start");
        Assert.Equal(2, (int)baCay["roomId"]);
        Assert.Equal(1, (int)baCay["roomType"]);
    }

    [Fact]
    public void AutoAsksForTheNextSpinWhenTheRevealEnds() {
        using var s = new Scene();
        // Turning auto on sends nothing by itself. The next request comes only when a reveal ends.
        G.btnTuQuayMiniPoker();
        G.btnTuQuayMini3Cay();
        s.Receive("mini_poker_start", Poker, () => G.checkCardAnimMiniPoker);
        s.Receive("mini_ba_cay_start", BaCay, () => G.checkCardAnimMini3Cay);
        // 3.6 s is past the 3.1 s poker reveal, so both games have asked for their next spin by
        // now.
        s.Frames(3.6f);
        Assert.True(s.WasSent("mini_poker_start"));
        Assert.True(s.WasSent("mini_ba_cay_start"));
    }

    [Fact]
    public void FastRevealsEndSooner() {
        using var s = new Scene();
        // Fast mode for ba cây also switches MiniBaCayManager's speed buttons: the active one is
        // shown and the inactive one hidden.
        G.btnQuayNhanhMiniPoker();
        G.btnQuayNhanhMini3Cay();
        Assert.True(MiniBaCayManager.instance.btnSieuTocActive.activeSelf);
        Assert.False(MiniBaCayManager.instance.btnSieuTocDeactive.activeSelf);
        s.Receive("mini_poker_start", Poker, () => G.checkCardAnimMiniPoker);
        s.Receive("mini_ba_cay_start", BaCay, () => G.checkCardAnimMini3Cay);
        // In fast mode, both games have turned every card and cleared their animation flags within
        // 1.3 s.
        s.Frames(1.3f);
        Assert.Same(G.lstCard[5], Face(G.allCardChildMiniPoker[4]));
        Assert.Same(G.lstCard[9], Face(G.allCardChildMini3Cay[2]));
        Assert.False(G.checkCardAnimMiniPoker || G.checkCardAnimMini3Cay);

        // A second press turns fast mode off and swaps the two buttons back.
        G.btnQuayNhanhMini3Cay();
        Assert.False(MiniBaCayManager.instance.btnSieuTocActive.activeSelf);
        Assert.True(MiniBaCayManager.instance.btnSieuTocDeactive.activeSelf);
    }
}
