/*
 * Drives the mini cao thấp screens of GameManager and CaoThapManager through a Scene. Each test
 * calls a UI entry point or feeds a server event, then checks the fields of the outgoing message
 * and the state of panels, buttons and texts. A turn result sets off a timed sequence, so tests
 * advance time with Frames and check the state on each side of a step. Replies with a nonzero
 * status are expected to put the server message into the shared alert panel.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Mini cao thấp: the room, a round's turns, the guess and their reveal, the known cards, the aces and history.
public class CaoThapTests {

    /// <summary>
    /// Expression-bodied properties, so each read fetches the current singleton instead of caching
    /// one instance.
    /// </summary>
    static GameManager G => GameManager.instance;
    static CaoThapManager C => CaoThapManager.instance;

    /// <summary>
    /// Builds a status-0 turn result with fixed money values, which is why the money texts read
    /// 2,000, 3,000 and 1,500. The trailing cards become baiDaBiet, oldest first: Result(10, 2, 4,
    /// 10) sends [4, 10], and the strip below shows 10 before 4.
    /// </summary>
    static object Result(int card, int result, params int[] known) => new {
        status = 0, card, result, deposits = 2000, moneyCao = 3000, moneyThap = 1500, countAt = 2, baiDaBiet = known };

    [Fact]
    public void EnteringARoomAndStartingARoundSendTheRoom() {
        using var s = new Scene();
        G.JoinRoomMiniCaoThap(2);
        var join = s.Sent("mini_cao_thap_join_room");
        Assert.Equal(2, (int)join["roomId"]);
        Assert.Equal(0, (int)join["roomType"]);

        // Both guess buttons must be hidden right after a start, before any turn result has
        // arrived.
        G.StartMiniCaoThap();
        Assert.False(C.btnCaoActive.gameObject.activeSelf);
        Assert.False(C.btnThapActive.gameObject.activeSelf);
        // Sent twice, with no payload first.
        var start = s.Sent("mini_cao_thap_start");
        if (start.Type == JTokenType.Null) start = s.Sent("mini_cao_thap_start");
        Assert.Equal(2, (int)start["roomId"]);
    }

    [Fact]
    public void AResultTurnsTheCardThenOpensTheNextGuess() {
        using var s = new Scene();
        G.imgCardUp.SetActive(false);
        C.btnCaoActive.gameObject.SetActive(false);
        // The condition is checkCardAnimMiniCaoThap, which a status-0 result is expected to raise.
        s.Receive("mini_cao_thap_turn_result", Result(10, 2, 4, 10), () => G.checkCardAnimMiniCaoThap);
        // The face-up card is still hidden at 0.9 s and shown by 1.1 s, so the reveal falls
        // between those marks. Changing the animation timing moves these bounds.
        s.Frames(0.9f);
        Assert.False(G.imgCardUp.activeSelf);
        s.Frames(0.2f);
        Assert.True(G.imgCardUp.activeSelf);
        Assert.Same(G.lstCard[10], G.imgCardUp.GetComponent<Image>().sprite);
        Assert.Equal("2,000", G.txtMoneyBank.text);
        Assert.Equal("3,000", G.txtMoneyCao.text);
        Assert.Equal("1,500", G.txtMoneyThap.text);
        // Known cards, newest first.
        var known = G.scrollViewCardKnow.transform;
        Assert.Equal(2, known.childCount);
        Assert.Same(G.lstCard[10], known.GetChild(0).GetComponent<Image>().sprite);
        Assert.Same(G.lstCard[4], known.GetChild(1).GetComponent<Image>().sprite);
        Assert.False(C.btnCaoActive.gameObject.activeSelf);

        // By 1.7 s in total the guess buttons and the countdown return, with the countdown at
        // 00:59. With countAt 2, BaAt[1] shows its first child and BaAt[2] does not.
        s.Frames(0.6f);
        Assert.True(C.btnCaoActive.gameObject.activeSelf);
        Assert.True(G.txtTimeCountDownCaoThap.gameObject.activeSelf);
        Assert.Equal("00:59", G.txtTimeCountDownCaoThap.text);
        Assert.True(G.BaAt[1].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(G.BaAt[2].transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void TheHigherGuessSendsTheRoomAndTheChoiceAndTheRoundGoesOn() {
        using var s = new Scene();
        G.JoinRoomMiniCaoThap(1);
        // 1.7 s is the point where the previous test found the guess buttons back.
        s.Receive("mini_cao_thap_turn_result", Result(10, 2, 10), () => G.checkCardAnimMiniCaoThap);
        s.Frames(1.7f);
        // Choice 1 is sent as given, together with the room joined above.
        G.ChoiceMiniCaoThap(1);
        var choice = s.Sent("mini_cao_thap_choice");
        Assert.Equal(1, (int)choice["roomId"]);
        Assert.Equal(1, (int)choice["choice"]);
        s.Receive("mini_cao_thap_turn_result", Result(30, 2, 10, 30), () => G.checkCardAnimMiniCaoThap);
        // RunUntil reports whether its condition became true; here that is card 30 turning face up
        // after the second result.
        Assert.True(s.RunUntil(() => G.imgCardUp.GetComponent<Image>().sprite == G.lstCard[30]));
    }

    [Fact]
    public void AJackpotEndsTheRoundAndANewTurnResetsTheTable() {
        using var s = new Scene();
        G.txtNoHu.gameObject.SetActive(false);
        C.btnLuotMoiActivte.gameObject.SetActive(false);
        // Result 1 with no known cards ends the round. The money texts must read 0 instead of the
        // 2000 and 3000 in the payload.
        s.Receive("mini_cao_thap_turn_result", Result(3, 1), () => G.checkCardAnimMiniCaoThap);
        s.Frames(1.7f);
        Assert.Equal("0", G.txtMoneyBank.text);
        Assert.Equal("0", G.txtMoneyCao.text);
        Assert.True(C.btnLuotMoiActivte.gameObject.activeSelf);
        Assert.True(G.txtNoHu.gameObject.activeSelf);
        Assert.False(G.txtTimeCountDownCaoThap.gameObject.activeSelf);
        G.btnPlayCaoThap.SetActive(false);
        // Three more seconds bring back the play button and hide the face-up card, so the table
        // resets without any new message.
        s.Frames(3f);
        Assert.True(G.btnPlayCaoThap.activeSelf);
        Assert.False(G.imgCardUp.activeSelf);

        G.imgCardUp.SetActive(true);
        G.btnPlayCaoThap.SetActive(false);
        // A status-0 new turn must show the card face down again, even though the face-up image
        // was left showing just above.
        s.Receive("mini_cao_thap_new_turn", new { status = 0 }, () => G.btnPlayCaoThap.activeSelf);
        Assert.False(G.imgCardUp.activeSelf);
        Assert.True(G.imgCardDown.activeSelf);
    }

    [Fact]
    public void RefusedRequestsShowTheServerMessage() {
        using var s = new Scene();
        // All three events share the refusal behaviour: status 1 puts that event's own message
        // into the alert text.
        foreach (var ev in new[] { "mini_cao_thap_new_turn", "mini_cao_thap_choice", "mini_cao_thap_turn_result" }) {
            G.panelAlertInformation.SetActive(false);
            s.Receive(ev, new { status = 1, message = "Lỗi " + ev }, () => G.panelAlertInformation.activeSelf);
            Assert.Equal("Lỗi " + ev, G.txtContentAlertInfo.text);
        }
        // Refused turn results must leave the card animation flag unset.
        Assert.False(G.checkCardAnimMiniCaoThap);
    }

    [Fact]
    public void HistoryAsksForTheNicknameAndFillsTheRows() {
        using var s = new Scene();
        ProfileUser.Instance.nicknameShow = "bob";
        G.panelHisroryMiniCaoThap.SetActive(false);
        // Opening the history requests page 1 with the profile's nicknameShow and shows the panel
        // before any reply arrives.
        ProfileUser.Instance._historyCaoThap();
        var ask = s.Sent("mini_cao_thap_play_history");
        Assert.Equal("bob", (string)ask["nickname"]);
        Assert.Equal(1, (int)ask["page"]);
        Assert.True(G.panelHisroryMiniCaoThap.activeSelf);

        var play = new { session = "#9", time = "10:00", bet = 1000, result = "Thắng", soLuotDoan = 4, receiveMoney = 8000, surplusMoney = 90000 };
        // Each history entry becomes one row. soLuotDoan goes into the turn cell and receiveMoney
        // into the nhan cell, with thousands separators.
        s.Receive("mini_cao_thap_play_history", new { status = 0, totalPage = 3, miniCaoThapPlayHistories = new[] { play } },
            () => G.contentHistoryCapThap.transform.childCount == 1);
        var row = G.contentHistoryCapThap.transform.GetChild(0);
        Assert.Equal("4", row.Find("turn").GetComponent<Text>().text);
        Assert.Equal("8,000", row.Find("nhan").GetComponent<Text>().text);
        // With totalPage 3, the second child of the paging bar is expected to show.
        Assert.True(G.panelActionHistoryMiniCapThap.transform.GetChild(1).gameObject.activeSelf);
    }
}
