/*
 * Checks the Tài Xỉu trend board, session details, leaderboards, chat, banner and app settings
 * kept by GameManager. Each test feeds server events into a fresh Scene and reads the UI back.
 * LogIn completes a login, which some features need before they act; the streak-event requests,
 * for example, go out only after it. SendHistory sends a fixed history of 30 sessions, so the
 * counts, cells and chart points asserted later can be worked out by hand. Player helpers read
 * what the UI does not show as text: chart values, animator state and held keys.
 */
using System.Linq;
using CP.ProChart;
using UnityEngine;
using UnityEngine.UI;
using UnityPlayer;
using Xunit;

public class TaiXiuBoardTests {

    static GameManager G => GameManager.instance;

    static void LogIn(Scene s) {
        // The wait is on LogIn.instance.isLogin. global:: is needed because, inside this class,
        // the name LogIn refers to the helper method rather than to the class.
        s.Receive("login", new { status = 0, userInfo = new { nickname = "bob", userId = 7, token = "t", diamond = 1000, vipLevel = 1 },
            appConfig = new { version = 0 } }, () => global::LogIn.instance.isLogin);
    }

    // 30 sessions, newest first: #1000 Tài 6-6-6, #999 Xỉu 1-1-1, and so on alternating.
    static void SendHistory(Scene s) {
        var list = Enumerable.Range(0, 30).Select(i => {
            // Even i is Tài with three sixes (sum 18), and odd i is Xỉu with three ones (sum 3).
            // The sums therefore alternate 18, 3, 18, … from #1000 down to #971.
            int d = i % 2 == 0 ? 6 : 1;
            return new { sectionId = 1000 - i, dice1 = d, dice2 = d, dice3 = d, value = 3 * d, taiXiu = i % 2 == 0 ? 1 : 2 };
        });
        // The strip keeps 15 items even though 30 sessions arrive, so a child count of 15 marks
        // the reply as drawn.
        s.Receive("tai_xiu_result_history", new { resultHistorys = list }, () => G.soiCauContent.transform.childCount == 15);
    }

    /// <summary>
    /// Reads the label of the first item in column col of the grid.
    /// </summary>
    static string Cell(int col) => G.col[col].transform.GetChild(0).GetChild(0).GetComponent<Text>().text;

    [Fact]
    public void TrendBoardRebuildsChartsTitleBubblesGridAndStrip() {
        using var s = new Scene();
        LogIn(s);
        SendHistory(s);
        s.Frames(0.1f);
        // The title describes the newest session, #1000, with its side and its dice joined by
        // dashes.
        Assert.Equal("Phiên #1000    Tài (6-6-6)", G.titleSoiCauText.text);
        Assert.Equal(("15", "15"), (G.countTaiSoiCauText.text, G.countXiuSoiCauText.text));
        // The newest session sits in column 22 (Tài, 18) and the one before it in column 21 (Xỉu,
        // 3). Since sides alternate, each column holds a single result.
        Assert.Equal(("18", "3"), (Cell(22), Cell(21)));
        // 23 columns of one session each cover i 0 to 22: the 12 even i are Tài and the 11 odd i
        // are Xỉu.
        Assert.Equal(("12", "11"), (G.countSoiCauTai.text, G.countSoiCauXiu.text));
        // The last strip item reads "#id side sum (d#d#d)", here "#1000 Tài 18 (6#6#6)".
        Assert.Equal("#1000 Tài 18 (6#6#6)", G.soiCauItemLast.transform.GetChild(0).GetChild(0).GetComponent<Text>().text);
        var values = Player.ChartValues(TaiXiuSoiCauManager1.instance.GetComponent<LineChart>());
        // The first chart plots sums, with the newest at point 23 (18) and the previous one at 22
        // (3). The second chart's newest point is 6, the value of one die.
        Assert.Equal((18f, 3f), (values[0, 23], values[0, 22]));
        Assert.Equal(6f, Player.ChartValues(TaiXiuSoiCauManager2.instance.GetComponent<LineChart>())[0, 23]);
    }

    // 30 sessions in streaks of five, newest first: #2000 to #1996 Xỉu 1-2-3, then Tài 6-5-4: six columns.
    [Fact]
    public void ShortGridDrawsEveryColumnInTheLongGridsColoursAndTheTitleNamesXiu() {
        using var s = new Scene();
        LogIn(s);
        var list = Enumerable.Range(0, 30).Select(i => {
            // i / 5 % 2 groups the sessions in runs of five: i 0-4 are Xỉu, i 5-9 Tài, and so on,
            // giving six runs.
            bool xiu = i / 5 % 2 == 0;
            return new { sectionId = 2000 - i, dice1 = xiu ? 1 : 6, dice2 = xiu ? 2 : 5, dice3 = xiu ? 3 : 4, value = xiu ? 6 : 15, taiXiu = xiu ? 2 : 1 };
        });
        s.Receive("tai_xiu_result_history", new { resultHistorys = list }, () => G.countSoiCauXiu.text == "15");
        Assert.Equal("Phiên #2000    Xỉu (1-2-3)", G.titleSoiCauText.text);
        // Each run fills one column. Column 0 is the oldest run, i 25-29, which is Tài with sum
        // 15; column 5 is the newest, i 0-4, which is Xỉu with sum 6. Tài totals 15 sessions.
        Assert.Equal(("15", "6", "15"), (Cell(0), Cell(5), G.countSoiCauTai.text));
        Color Colour(int col) => G.col[col].transform.GetChild(0).GetChild(0).GetComponent<Text>().color;
        // The Tài column is drawn in orange (255, 142, 0) and the Xỉu column in white.
        Assert.Equal(((Color)new Color32(255, 142, 0, 255), Color.white), (Colour(0), Colour(5)));
    }

    [Fact]
    public void SessionDetailsOpenFromTheStripPageByPullingAndClose() {
        using var s = new Scene();
        SendHistory(s);
        G.chiTietPhienPanel.SetActive(false);
        G.imgLightXiu.SetActive(false);
        // The first strip button asks for #999 with both pages at 1 and type 0. #999 is a Xỉu
        // session, so only the Xỉu light comes on.
        G.soiCauContent.transform.GetChild(0).GetComponent<Button>().onClick.Invoke();
        var asked = s.Sent("tai_xiu_get_details_section");
        Assert.Equal((999, 1, 1, 0), ((int)asked["sectionId"], (int)asked["pageTai"], (int)asked["pageXiu"], (int)asked["type"]));
        Assert.True(G.chiTietPhienPanel.activeSelf && G.imgLightXiu.activeSelf && !G.imgLightTai.activeSelf);
        Assert.Equal(("#999", "3"), (G.chiTietPhienSectionText.text, G.chiTietPhienTongText.text));
        // Die value 1 maps to bigFaceOfDice[0].
        Assert.Same(G.bigFaceOfDice[0], G.chiTietPhienDice1ImageView.sprite);

        var row = new[] { new { time = "10:00", nickname = "an", putted = 500, back = 0 } };
        // totalPageTai is 2, so the Tài list has a second page to fetch.
        object Reply() => new { puttedTai = 500, backTai = 0, puttedXiu = 700, backXiu = 100, totalPageTai = 2, totalPageXiu = 1, tai = row, xiu = row };
        s.Receive("tai_xiu_get_details_section", Reply(), () => G.chiTietPhienTaiDatText.text == "500");
        Assert.Equal(("700", "100"), (G.chiTietPhienXiuDatText.text, G.chiTietPhienXiuHoanText.text));
        Assert.Equal("an", G.chiTietPhienTaiContent.transform.GetChild(0).Find("nickname").GetComponent<Text>().text);
        var buttons = G.panelActionSesstionDetailTaiXiu.transform;
        // With page 1 of 2 showing, child 1 of the action panel is on and child 0 is off. Once
        // page 2 arrives, they swap.
        Assert.True(!buttons.GetChild(0).gameObject.activeSelf && buttons.GetChild(1).gameObject.activeSelf);

        // Scrolling to the middle asks for nothing. Pulling past the bottom, to y below 0, asks
        // for Tài page 2 of the same session.
        G.scrollRectChiTietTai.onValueChanged.Invoke(new Vector2(0, 0.5f));
        G.scrollRectChiTietTai.onValueChanged.Invoke(new Vector2(0, -0.1f));
        asked = s.Sent("tai_xiu_get_details_section");
        Assert.Equal((999, 2, 1), ((int)asked["sectionId"], (int)asked["pageTai"], (int)asked["type"]));
        // The page 2 rows are added to the page 1 rows, giving two children.
        s.Receive("tai_xiu_get_details_section", Reply(), () => G.chiTietPhienTaiContent.transform.childCount == 2);
        Assert.True(buttons.GetChild(0).gameObject.activeSelf && !buttons.GetChild(1).gameObject.activeSelf);

        G._closeChiTietPhienPanel();
        Assert.False(G.chiTietPhienPanel.activeSelf);
    }

    [Fact]
    public void NextAndPreviousSessionStayWithinTheirLimits() {
        using var s = new Scene();
        SendHistory(s);
        // The running session is #1001, which sets the upper limit for stepping.
        s.Receive("tai_xiu_update_notify", new { sectionId = 1001, state = 0, timeLeft = 30000 }, () => G.currentSectionId == 1001);
        G.openDetailsSectionRequestNextPre(999);
        s.Sent("tai_xiu_get_details_section");
        // From #999, next moves to #1000 and then stays there, one below the running #1001.
        G._nextChiTietPhienButtonClick();
        G._nextChiTietPhienButtonClick();
        Assert.Equal("#1000", G.chiTietPhienSectionText.text);
        // 35 steps back from #1000 stop at #971, the oldest of the 30 sessions in the history.
        for (int i = 0; i < 35; i++) G._prevChiTietPhienPhienButtonClick();
        Assert.Equal("#971", G.chiTietPhienSectionText.text);
    }

    [Fact]
    public void TopWinnersGetMedalsForTheFirstThree() {
        using var s = new Scene();
        var top = Enumerable.Range(1, 4).Select(i => new { nickname = "p" + i, money = 100 * i });
        s.Receive("tai_xiu_top", new { listTaiXiuTop = top }, () => G.topTaiXiuContent.transform.childCount == 4);
        Transform Row(int i) => G.topTaiXiuContent.transform.GetChild(i);
        Assert.Equal(("1", "p1"), (Row(0).Find("STT").GetComponent<Text>().text, Row(0).Find("nickname").GetComponent<Text>().text));
        // Ranks 1 to 3 take imgTop[rank - 1], so rank 3 shows imgTop[2]. Rank 4 gets no sprite.
        Assert.Same(G.imgTop[2], Row(2).Find("img").GetComponent<Image>().sprite);
        Assert.Null(Row(3).Find("img").GetComponent<Image>().sprite);
    }

    [Fact]
    public void StreakEventIsAskedAfterLogInAndFillsBothBoards() {
        using var s = new Scene();
        LogIn(s);
        // Login alone sends both streak requests; the replies then fill the personal counters and
        // the top list.
        s.Sent("get_my_du_day");
        s.Sent("get_top_du_day");
        s.Receive("get_my_du_day", new { status = 0, txWinLose = new { win = 3, lose = 2, maxWin = 7, maxLose = 4 } }, () => G.txtWinDuDay.text == "3");
        Assert.Equal(("2", "7", "4"), (G.txtLoseDuDay.text, G.txtWinMaxDuDay.text, G.txtLoseMaxDuDay.text));
        s.Receive("get_top_du_day", new { duDayTops = new[] { new { nickname = "an", money = 0, value = 9 } } }, () => G.contentEventXH.transform.childCount == 1);
        var row = G.contentEventXH.transform.GetChild(0);
        Assert.Equal(("an", "9"), (row.Find("NAME").GetComponent<Text>().text, row.Find("Day").GetComponent<Text>().text));
    }

    [Fact]
    public void ChatSendsWaitsBetweenMessagesSendsOnEnterAndShowsLines() {
        using var s = new Scene();
        string Last() => G.content.transform.GetChild(G.content.transform.childCount - 1).GetComponent<Text>().text;
        G.inputChat.text = "xin chao";
        // A second send straight after the first is refused, with a "wait" line added to the chat.
        // Only the first text goes out.
        G.sendChat();
        G.sendChat();
        Assert.Contains("Bạn phải đợi thêm", Last());
        Assert.Equal("xin chao", (string)s.Sent("tai_xiu_send_chat")["text"]);

        // After 2.1 seconds the wait is over, but an empty text still sends nothing.
        s.Frames(2.1f);
        G.inputChat.text = "";
        G.sendChat();
        Assert.False(s.WasSent("tai_xiu_send_chat"));

        // The alert and logout panels are hidden, and the field is focused. Holding Return then
        // sends the typed text.
        G.panelAlertInformation.SetActive(false);
        ProfileUser.Instance.panelConfirmLogout.SetActive(false);
        G.inputChat.ActivateInputField();
        G.inputChat.text = "hello";
        Player.KeysHeld.Add(KeyCode.Return);
        Assert.Equal("hello", (string)s.Sent("tai_xiu_send_chat")["text"]);
        Player.KeysHeld.Clear();

        // A chat notify appends a line that holds both the message and the sender's nickname.
        s.Receive("tai_xiu_send_chat_notify", new { nickname = "an", text = "chào cả nhà", userType = 0 }, () => Last().Contains("chào cả nhà"));
        Assert.Contains("an", Last());
    }

    [Fact]
    public void AnnouncementShowsInTheBannerThenTheGreetingAgain() {
        using var s = new Scene();
        s.Send("message_notify", new { message = "Xin chào" });
        // Allows up to 30 seconds for either banner text to show the message, then as long again
        // for the greeting to come back.
        Assert.True(s.RunUntil(() => G.mess.text == "Xin chào" || G.mess1.text == "Xin chào", 30));
        string greeting = "Hãy đăng nhập để chơi game, Cổng game tốt nhất Việt Nam!";
        Assert.True(s.RunUntil(() => G.mess.text == greeting || G.mess1.text == greeting, 30));
    }

    [Fact]
    public void AppSettingsGateGoldNoticesAndShowTheNewMoney() {
        using var s = new Scene();
        // A dialog notice sent before a matching app_config version leaves the alert closed. A
        // fanPageLink turns its button on, and a config without one turns it off.
        G.btnFanPageLink.SetActive(false);
        G.panelAlertInformation.SetActive(false);
        s.Send("dialog_message_notify", new { message = "Bảo trì" });
        s.Receive("get_app_config", new { status = 0, appConfig = new { fanPageLink = "https://fb" } }, () => G.btnFanPageLink.activeSelf);
        Assert.False(G.panelAlertInformation.activeSelf);
        s.Receive("get_app_config", new { status = 0, appConfig = new { } }, () => !G.btnFanPageLink.activeSelf);

        // Once app_config carries GameManager.VERSION, the same notice opens the alert with its
        // message.
        s.Send("app_config", new { status = 0, appConfig = new { version = GameManager.VERSION } });
        s.Receive("dialog_message_notify", new { message = "Bảo trì" }, () => G.panelAlertInformation.activeSelf);
        Assert.Equal("Bảo trì", G.txtContentAlertInfo.text);

        ProfileUser.Instance.vndPanel.SetActive(false);
        // userType 2 opens vndPanel. A successful conversion shows the new diamond value in
        // txtGold, and failures put their message in the alert.
        s.Receive("change_user_type", new { status = 0, userType = 2 }, () => ProfileUser.Instance.vndPanel.activeSelf);
        s.Receive("convert_money", new { status = 0, diamond = 2500 }, () => G.txtGold.text == G._toPrettyString(2500));
        s.Receive("convert_money", new { status = 1, message = "Không đủ tiền" }, () => G.txtContentAlertInfo.text == "Không đủ tiền");
        s.Receive("get_list_agency", new { status = 1, message = "Lỗi" }, () => G.txtContentAlertInfo.text == "Lỗi");
    }

    [Fact]
    public void HoverShowsAndOrdersTheTrendBoardPanels() {
        using var s = new Scene();
        var hover = G.btnSoiCau.AddComponent<MouseOverSoiCau>();
        var tip = G.btnSoiCau.transform.GetChild(0).gameObject;
        tip.SetActive(false);
        // Entering moves panelSoiCau22 to the last child, where it is drawn on top. Leaving makes
        // btnSoiCau last again, with btnDuDay just before it.
        hover.OnPointerEnter(null);
        Transform Last(int back = 1) => G.transform.GetChild(G.transform.childCount - back);
        Assert.True(tip.activeSelf);
        Assert.Same(G.panelSoiCau22.transform, Last());
        hover.OnPointerExit(null);
        Assert.False(tip.activeSelf);
        Assert.Same(G.btnSoiCau.transform, Last());
        Assert.Same(G.btnDuDay.transform, Last(2));

        // PointerUI shows child 1 of its button on enter and hides it on exit. MouseOver scales
        // its button to 0.98 on enter.
        var pointer = G.btnDuDay.AddComponent<PointerUI>();
        G.btnDuDay.transform.GetChild(1).gameObject.SetActive(false);
        pointer.PointerEnter();
        Assert.True(G.btnDuDay.transform.GetChild(1).gameObject.activeSelf);
        pointer.PointerExit();
        Assert.False(G.btnDuDay.transform.GetChild(1).gameObject.activeSelf);
        var press = G.btnSoiCau.AddComponent<MouseOver>();
        press.OnPointerEnter(null);
        Assert.Equal(0.98f, G.btnSoiCau.transform.localScale.x);
    }
}
