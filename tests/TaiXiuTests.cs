/*
 * Exercises one Tài Xỉu round in GameManager: joining, the countdown through its three states,
 * bets and balances, the dice result under the bowl that DragHandeler controls, personal history
 * and room switching. Each test feeds server events to a fresh Scene and waits for a visible
 * change before checking the rest of the UI. The bowl ties the result to the balance: while it
 * covers the dice, update_money saves the new diamond value but holds back txtGold until the bowl
 * is lifted. Round builds the countdown update that several tests share.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;
using Xunit;

public class TaiXiuTests {

    static GameManager G => GameManager.instance;

    /// <summary>
    /// timeLeft is in milliseconds: 7400 shows as "07" and 12000 as "12". State 1 turns the clock
    /// red, state 2 shows the time to the next round, and state 0 clears the bets.
    /// </summary>
    static object Round(int state, int timeLeft) {
        return new { state, timeLeft, sectionId = 77, countTai = 4, countXiu = 2, taiXiuPuttedAll = new { tai = 3000, xiu = 1000 } };
    }

    [Fact]
    public void JoinAfterLogInFillsTheRoom() {
        using var s = new Scene();
        // updateData reads the saved diamond value, shown as "25,000", and sends the join request
        // with roomType 0.
        PlayerPrefs.SetString("diamond", "25000");
        G.updateData();
        Assert.Equal(0, (int)s.Sent("tai_xiu_join_or_create_room")["roomType"]);

        G.sumResult.SetActive(false);
        // A join during state 2 shows the dice sum, 6 + 5 + 4 = 15. The 9500 ms left show as "9",
        // so seconds are cut rather than rounded.
        s.Receive("tai_xiu_join_or_create_room", new {
            state = 2, timeLeft = 9500, sectionId = 123, dice1 = 6, dice2 = 5, dice3 = 4,
            taiXiuPuttedMy = new { tai = 1000, xiu = 0 }, taiXiuPuttedAll = new { tai = 50000, xiu = 20000 }
        }, () => G.sectionId.text == "#123");
        Assert.Equal("15", G.txtResult.text);
        Assert.True(G.sumResult.activeSelf);
        Assert.Equal("9", G.txtTimeNextTurn.text);
        Assert.Equal("1,000", G.txtDepositsTai.text);
        Assert.Equal("50,000", G.txtSumTai.text);
        Assert.Equal("20,000", G.txtSumXiu.text);
        Assert.Equal("25,000", G.currentDiamond.text);
        // Joining while the result is out: the bowl does not cover it
        Assert.True(DragHandeler.instance._IsShowKetQua());
    }

    [Fact]
    public void RoundClosesThenClearsTheBetsAfterTheResult() {
        using var s = new Scene();
        // A stake shown before the closed state must survive it; only state 0 resets it to "0".
        G.txtDepositsTai.text = "5,000";
        s.Receive("tai_xiu_update_notify", Round(1, 7400), () => G.txtTime.text == "07");
        Assert.Equal(Color.red, G.txtTime.color);
        Assert.Equal("Đặt", G.btnButton[0].transform.GetChild(0).GetComponent<Text>().text);
        // In the closed state the button reads "Đặt" and the big amount buttons are hidden.
        Assert.False(G.btnBigNumber[0].activeSelf);
        Assert.Equal("4", G.countTai.text);
        Assert.Equal("3,000", G.txtTotalTai.text);
        Assert.Equal("5,000", G.txtDepositsTai.text);

        s.Receive("tai_xiu_update_notify", Round(2, 12000), () => G.txtTime.text == "12");
        Assert.Equal("00:12", G.txtTimeNextTurn.text);
        // The bowl is off during the result state and back on when a new round starts.
        Assert.False(G.bowl.activeSelf);
        s.Receive("tai_xiu_update_notify", Round(0, 50000), () => G.txtTime.text == "50");
        Assert.Equal("0", G.txtDepositsTai.text);
        Assert.Equal(Color.white, G.txtTime.color);
        Assert.True(G.bowl.activeSelf);
    }

    [Fact]
    public void BetShowsTheStakesAndTheMoneyAtOnceOrARefusal() {
        using var s = new Scene();
        s.Receive("tai_xiu_put", new { status = 0, taiXiuMyPutted = new { tai = 2000, xiu = 0 }, taiXiuAllPutted = new { tai = 9000, xiu = 4000 } },
            () => G.txtDepositsTai.text == "2,000");
        Assert.Equal("9,000", G.txtSumTai.text);
        Assert.Equal("4,000", G.txtSumXiu.text);
        // No bowl covers the result: the balance shows at once
        s.Receive("update_money", new { diamond = 8000 }, () => G.txtGold.text == "8,000");
        // The new balance is also saved to PlayerPrefs under "diamond", as a plain string without
        // separators.
        Assert.Equal("8000", PlayerPrefs.GetString("diamond"));

        G.panelAlertInformation.SetActive(false);
        // A refusal shows its message and keeps the stake at 2,000, ignoring the 7000 in the same
        // reply.
        s.Receive("tai_xiu_put", new { status = 1, message = "Hết giờ đặt cược", taiXiuMyPutted = new { tai = 7000, xiu = 0 } },
            () => G.panelAlertInformation.activeSelf);
        Assert.Equal("Hết giờ đặt cược", G.txtContentAlertInfo.text);
        Assert.Equal("2,000", G.txtDepositsTai.text);
    }

    [Fact]
    public void ResultIsCoveredUntilThePlayerLiftsTheBowl() {
        using var s = new Scene();
        // Both are hidden first, so their activation proves the result was handled. The sum, 3 + 4
        // + 5 = 12, is stored in G.result.
        G.animationDice.SetActive(false);
        DragHandeler.instance.gameObject.SetActive(false);
        s.Receive("tai_xiu_result_notify", new { dice1 = 3, dice2 = 4, dice3 = 5 }, () => G.animationDice.activeSelf);
        Assert.Equal(12, G.result);
        Assert.Equal("taixiuClub", Player.AnimatorState(G.animationDice.GetComponent<Animator>()));
        Assert.False(G.bowl.activeSelf);
        Assert.True(DragHandeler.instance.gameObject.activeSelf);

        // While the bowl covers the dice, update_money sets currentDiamond and the saved value,
        // but txtGold stays at "1,000" even half a second later.
        G.txtGold.text = "1,000";
        s.Receive("update_money", new { diamond = 9000 }, () => G.currentDiamond.text == "9,000");
        Assert.Equal("9000", PlayerPrefs.GetString("diamond"));
        s.Frames(0.5f);
        Assert.Equal("1,000", G.txtGold.text);
        // A result-state update with 10 seconds left does not lift the bowl.
        s.Receive("tai_xiu_update_notify", Round(2, 10000), () => G.txtTime.text == "10");
        Assert.True(DragHandeler.instance.gameObject.activeSelf);

        // Lifting the bowl hides it and finally shows the held balance of 9,000.
        DragHandeler.instance._HideBat();
        Assert.False(DragHandeler.instance.gameObject.activeSelf);
        Assert.Equal("9,000", G.txtGold.text);

        // The shake animation over: the three dice faces show
        var dice = Dice.instance;
        // Re-enabling the dice object lays out the faces with index value - 1: 3 shows
        // faceOfDice[2] and 5 shows faceOfDice[4].
        dice.gameObject.SetActive(false);
        dice.transform.GetChild(2);
        dice.gameObject.SetActive(true);
        Assert.Same(dice.faceOfDice[2], dice.transform.GetChild(0).GetComponent<Image>().sprite);
        Assert.Same(dice.faceOfDice[4], dice.transform.GetChild(2).GetComponent<Image>().sprite);
        // Sum 12 counts as Tài. Its light comes on within 0.1 seconds, and the Tài animator's
        // "tai" flag is set.
        Assert.True(G.isTai);
        Assert.False(G.isXiu);
        G.lightTai.SetActive(false);
        s.Frames(0.1f);
        Assert.True(G.lightTai.activeSelf);
        Assert.True(Player.AnimatorBool(G.TAI.GetComponent<Animator>(), "tai"));
    }

    [Fact]
    public void ResultRollsTheDiceWhenNoBowlIsInTheScene() {
        using var s = new Scene();
        // With no bowl instance, the result plays the dice animation directly, and the sum 6 + 6 +
        // 5 = 17 is still stored.
        DragHandeler.instance = null; // a scene with no bowl
        G.animationDice.SetActive(false);
        s.Receive("tai_xiu_result_notify", new { dice1 = 6, dice2 = 6, dice3 = 5 }, () => G.result == 17);
        Assert.True(G.animationDice.activeSelf);
        Assert.False(G.bowl.activeSelf);
    }

    [Fact]
    public void BowlLiftsItselfWithThreeSecondsLeft() {
        using var s = new Scene();
        s.Receive("tai_xiu_result_notify", new { dice1 = 1, dice2 = 2, dice3 = 3 }, () => G.result == 6);
        // At 4 seconds left the bowl still covers the result. At 3 seconds it lifts itself and
        // hides.
        s.Receive("tai_xiu_update_notify", Round(2, 4000), () => G.txtTime.text == "04");
        Assert.False(DragHandeler.instance._IsShowKetQua());
        s.Receive("tai_xiu_update_notify", Round(2, 3000), () => G.txtTime.text == "03");
        Assert.True(DragHandeler.instance._IsShowKetQua());
        Assert.False(DragHandeler.instance.gameObject.activeSelf);
    }

    [Fact]
    public void OwnHistoryOpensFillsAndCloses() {
        using var s = new Scene();
        G.scrollResultHistory.SetActive(false);
        ProfileUser.Instance.nicknameShow = "bob";
        // The history request carries the profile's nickname and opens the history scroll before
        // any reply arrives.
        ProfileUser.Instance._historyTaiXiu();
        var req = s.Sent("tai_xiu_play_history");
        Assert.Equal("bob", (string)req["nickname"]);
        Assert.True(G.scrollResultHistory.activeSelf);

        var content = PanelManager.instance.contentHistoryTaiXiMobile.transform;
        G.panelActiveHistoryTaiXiu.transform.GetChild(1).gameObject.SetActive(false);
        // Rows go into PanelManager's mobile content: taiXiu 1 reads as "Tài", the dice as "6-5-1"
        // and receiveMoney with separators.
        s.Receive("tai_xiu_play_history", new {
            status = 0, page = 1, totalPage = 2, taiXiuPlayHistories = new[] {
                new { sectionId = 41, time = "10:00", taiXiu = 1, dice1 = 6, dice2 = 5, dice3 = 1, putted = 5000, back = 0, receiveMoney = 9800 } }
        }, () => content.childCount > 0);
        Assert.Equal("#41", content.GetChild(0).Find("phien").GetComponent<Text>().text);
        Assert.Equal("Tài", content.GetChild(0).Find("cuadat").GetComponent<Text>().text);
        Assert.Equal("6-5-1", content.GetChild(0).Find("ketqua").GetComponent<Text>().text);
        Assert.Equal("9,800", content.GetChild(0).Find("nhan").GetComponent<Text>().text);
        // With a total of 2 pages, child 1 of the history action panel comes on.
        Assert.True(G.panelActiveHistoryTaiXiu.transform.GetChild(1).gameObject.activeSelf);

        // hidePanelBackground closes both the history scroll and the background.
        PanelManager.instance.hidePanelBackground();
        Assert.False(G.scrollResultHistory.activeSelf);
        Assert.False(PanelManager.instance.panelBackGround.activeSelf);
    }

    [Fact]
    public void SwitchRoomRefillsTheTableAndLeaveRoomClosesIt() {
        using var s = new Scene();
        s.Receive("tai_xiu_switch_room", new { status = 0, state = 0, timeLeft = 30000, sectionId = 88, taiXiuPuttedAll = new { tai = 700, xiu = 0 } },
            () => G.sectionId.text == "#88");
        Assert.Equal("700", G.txtSumTai.text);

        G.panelAlertInformation.SetActive(false);
        // A failed switch shows its message and leaves the table on #88.
        s.Receive("tai_xiu_switch_room", new { status = 1, message = "Phòng không tồn tại" }, () => G.panelAlertInformation.activeSelf);
        Assert.Equal("#88", G.sectionId.text);

        // A successful leave hides the whole game panel.
        s.Receive("tai_xiu_leave_room", new { status = 0 }, () => !G.allGamePlayTaiXiu.activeSelf);
    }

    [Fact]
    public void BetAmountButtonsSwapBetweenBigAndSmall() {
        using var s = new Scene();
        // Each call swaps one row of amount buttons in and the other out: small hides big, and big
        // hides small while showing btnGeneral.
        G.btnSmallNumber[0].SetActive(false);
        G.displaySmallNumber();
        Assert.True(G.btnSmallNumber[0].activeSelf);
        Assert.False(G.btnBigNumber[0].activeSelf);
        G.btnGeneral[0].SetActive(false);
        G.displayBigNumber();
        Assert.True(G.btnGeneral[0].activeSelf);
        Assert.True(G.btnBigNumber[0].activeSelf);
        Assert.False(G.btnSmallNumber[0].activeSelf);
    }
}
