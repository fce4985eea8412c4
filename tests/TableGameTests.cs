/*
 * Drives the card-table lobby and table through the shared UIManager and ThreeTreesManager
 * singletons inside a Scene that records what the client sends and feeds in server replies. Each
 * test makes a fresh Scene and presses buttons through the managers' handlers. It checks outgoing
 * messages with Sent, Count or WasSent. It pushes replies with Receive, or with Send followed by
 * RunUntil or Frames, so the managers can react over several frames. Room and Player build the
 * payloads the server would send, Join seats the player at table 7 beside a banker, and Shown and
 * Seat read what the screen displays.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TableGameTests {

    /// <summary>
    /// Expression-bodied, so the instance is read again on every use and follows whatever instance
    /// is current in the running Scene.
    /// </summary>
    static UIManager ui => UIManager.instance;
    static ThreeTreesManager t => ThreeTreesManager.Instance;

    /// <summary>
    /// Every room reports 2 of 6 players, which is why a row's player text is expected as "2/6". A
    /// nonzero pass marks a locked room, shown through imgLock.
    /// </summary>
    static object Room(int id, long bet, int pass) => new { roomId = id, bet, currentPlayer = 2, maxPlayer = 6, isPassword = pass };

    /// <summary>
    /// banker is 1 for the banker and 0 otherwise, and overturn 1 marks a player whose cards are
    /// face up. result is fixed at "9", the score the round test waits for in txtDiem.
    /// </summary>
    static object Player(string nick, long money, int banker, int overturn = 0, object cards = null) =>
        new { nickname = nick, money, isBanker = banker, overturn, isReady = 0, cardInfos = cards, result = "9" };

    // Opens ba cây nhất ăn tất and sits at table 7 with "me" and the banker "boss".
    static void Join(Scene s, int state = 0, int meBanker = 0) {
        // The game entry is opened first so the join reply lands in the ba cây table. The wait
        // ends once the room list is hidden, which is when the table has taken over.
        ui.btnGame_3cay_NhatAnTat();
        // 1 - meBanker keeps exactly one banker: "boss" when meBanker is 0, and "me" when it is 1.
        // state passes through, so callers can join mid-round; state 1 makes "me" a spectator.
        s.Receive("game_join_room", new { status = 0, state, gameRoomInfo = new { roomId = 7, bet = 1000, maxPlayer = 6, currentPlayer = 2 },
            gamePlayerInfos = new[] { Player("me", 5000, meBanker), Player("boss", 9000, 1 - meBanker) } }, () => !Shown(ui.panelSelectRoom));
    }

    // On screen: active and not moved away.
    static bool Shown(GameObject g) => g.activeSelf && g.transform.localPosition.y == 0;

    /// <summary>
    /// Seat 0 holds "me" and seat 1 the other player. "Ten" is the name label and "Tien" the money
    /// label.
    /// </summary>
    static string Seat(int i, string child) => t.lstPlayer[i].transform.Find(child).GetComponent<Text>().text;

    /// <summary>
    /// The Chuong entry asks for gameType 24 and roomType 1. The gold button switches to roomType
    /// 0, and refresh keeps the tier last chosen.
    /// </summary>
    [Fact]
    public void RoomListsAskForTheGameAndTierAndTheRowsJoinTheChosenRoom() {
        using var s = new Scene();
        ui.btnGame_3cay_Chuong();
        var list = s.Sent("game_room_list");
        Assert.Equal(24, (int)list["gameType"]);
        Assert.Equal(1, (int)list["roomType"]);
        ui.btnPlay_WithGold();
        Assert.Equal(0, (int)s.Sent("game_room_list")["roomType"]);
        ui.btnRefresh();
        Assert.Equal(0, (int)s.Sent("game_room_list")["roomType"]);

        var open = ui.lstRoom[0].GetComponent<RoomObj>();
        var locked = ui.lstRoom[1].GetComponent<RoomObj>();
        // Row 1 is hidden first, so its becoming active again proves the list reply was applied.
        ui.lstRoom[1].SetActive(false);
        s.Receive("game_room_list", new { status = 0, gameRooms = new[] { Room(5, 1000, 0), Room(8, 50000, 1) } }, () => ui.lstRoom[1].activeSelf);
        Assert.Equal("8", locked.txtIdRoom.text);
        // Bets are formatted with thousands separators: 50000 shows as "50,000".
        Assert.Equal("50,000", locked.txtBet.text);
        Assert.Equal("2/6", locked.txtPlayer.text);
        Assert.True(locked.imgLock.activeSelf);
        Assert.False(open.imgLock.activeSelf);

        // A locked row does not join at once; it copies its id, "8", into the password dialog. The
        // open row sends game_join_room with its id, 5, straight away.
        ui.lstRoom[1].GetComponent<Button>().onClick.Invoke();
        Assert.Equal("8", ui.idPhong_NhapMatKhau.text);
        ui.lstRoom[0].GetComponent<Button>().onClick.Invoke();
        var join = s.Sent("game_join_room");
        Assert.Equal(5, (int)join["roomId"]);
    }

    [Fact]
    public void CreateRoomSendsTheStakeAndPasswordAndPlayNowOpensTheTable() {
        using var s = new Scene();
        ui.btnGame_3cay_NhatAnTat();
        ui.btnPlay_WithGold();
        ui.panelCreateRoom_Gold.SetActive(false);
        ui.btnShowCreateRoom();
        Assert.True(ui.panelCreateRoom_Gold.activeSelf);
        // Stake choice 3 becomes a bet of 100000 in the sent message. EnableSelectBetRoom
        // highlights that choice alone.
        ui.btnSelectBet_CreateRoom(3);
        ui.EnableSelectBetRoom(3);
        Assert.True(ui.lstSelectBet[3].activeSelf);
        Assert.False(ui.lstSelectBet[0].activeSelf);
        ui.txtMKCreateRoom.text = "pw";
        ui.btnCreateRoom();
        Assert.True(Shown(ui.panelLoading));
        var create = s.Sent("game_create_room");
        Assert.Equal(100000, (long)create["bet"]);
        Assert.Equal("pw", (string)create["password"]);
        ui.panelDialog.SetActive(false);
        // status 1 is a failure, and its message goes to the shared dialog's txtLog.
        s.Receive("game_create_room", new { status = 1, message = "Không đủ tiền" }, () => ui.panelDialog.activeSelf);
        Assert.Equal("Không đủ tiền", ui.txtLog.text);

        ui.btnPlayNow();
        // Play now from the NhatAnTat entry sends gameType 11.
        Assert.Equal(11, (int)s.Sent("game_play_now")["gameType"]);
        Join(s);
        Assert.Equal("7", t.txtIdTable.text);
        Assert.Equal("boss", Seat(1, "Ten"));
        // Leaving sends the id of the current table, 7, taken from the join reply.
        ui.btnLeaveRoom();
        Assert.Equal(7, (int)s.Sent("game_leave_room")["roomId"]);
        // Once the player has left a table, the create button opens panelCreateroom rather than
        // the gold create panel used above.
        ui.btnShowCreateRoom();
        Assert.True(Shown(ui.panelCreateroom));
        Join(s);
        Assert.True(Shown(ui.panel_3cay));
    }

    [Fact]
    public void JoiningWithATypedRoomIdSendsThatId() {
        using var s = new Scene();
        ui.btnGame_3cay_NhatAnTat();
        // btnComeRoom opens the join-by-id form. Its typed text "42" is sent as the number 42
        // together with the password.
        ui.btnComeRoom();
        ui.idPhong_NhapMatKhau.text = "42";
        ui.txtMatKhauRoom.text = "pw";
        ui.btnJoinRoom_Pass();
        var join = s.Sent("game_join_room");
        Assert.Equal(42, (int)join["roomId"]);
        Assert.Equal("pw", (string)join["password"]);
    }

    [Fact]
    public void XiDachSendsGameType13AndShowsItsRooms() {
        using var s = new Scene();
        ui.btnGame_XiDzach();
        var list = s.Sent("game_room_list");
        Assert.Equal(13, (int)list["gameType"]);
        Assert.Equal(1, (int)list["roomType"]);
        var row = ui.lstRoom[0].GetComponent<RoomObj>();
        // The wait ends when row 0 shows id 3, so the first row takes the first room in the reply.
        s.Receive("game_room_list", new { status = 0, gameRooms = new[] { Room(3, 10000, 1) } }, () => row.txtIdRoom.text == "3");

        ui.btnCreateRoom();
        Assert.Equal(13, (int)s.Sent("game_create_room")["gameType"]);
        ui.btnPlayNow();
        Assert.Equal(13, (int)s.Sent("game_play_now")["gameType"]);
        // Clicking the locked row and then confirming with a password sends that row's id with
        // gameType 13. panel_XiDzach opens right away, without waiting for a reply.
        row.GetComponent<Button>().onClick.Invoke();
        ui.txtMatKhauRoom.text = "pw";
        ui.panel_XiDzach.SetActive(false);
        ui.btnJoinRoom_Pass();
        var join = s.Sent("game_join_room");
        Assert.Equal(3, (int)join["roomId"]);
        Assert.Equal(13, (int)join["gameType"]);
        Assert.True(ui.panel_XiDzach.activeSelf);
        // Leaving sends room 3 and closes panel_XiDzach straight away.
        ui.btnLeaveRoom();
        Assert.Equal(3, (int)s.Sent("game_leave_room")["roomId"]);
        Assert.False(ui.panel_XiDzach.activeSelf);
    }

    [Fact]
    public void ARoundDealsRevealsAndScoresTheCards() {
        using var s = new Scene();
        Join(s);
        t.btnReady();
        Assert.Equal(7, (int)s.Sent("game_ready")["roomId"]);
        // After a successful ready reply, the timer text tells the player to wait for the host to
        // start.
        s.Receive("game_ready", new { status = 0 }, () => t.txtTimer.text == "Chờ chủ phòng bắt đầu...");

        // Sent without a condition and then run on, because the reveal button appears only after
        // the table has dealt.
        s.Send("game_update_section", new { state = 1, isReadyAll = 1, gamePlayerInfos = new[] { Player("me", 5000, 0), Player("boss", 9000, 1) } });
        Assert.True(s.RunUntil(() => t.buttonLatBai.activeSelf));
        // Once the deal is done, the banker's seat shows its face-down card object.
        Assert.True(t.lstPlayer[1].transform.Find("Card").gameObject.activeSelf);
        t.btnLatBai();
        Assert.Equal(7, (int)s.Sent("game_lat_bai")["roomId"]);

        var me = t.lstPlayer[0].GetComponent<PlayerObj>();
        // Card values index lstCard directly: value 10 in the second slot shows lstCard[10] in
        // imgCard2.
        var cards = new[] { new { value = 3 }, new { value = 10 }, new { value = 20 } };
        s.Receive("game_update_section", new { state = 1, isReadyAll = 1, gamePlayerInfos = new[] { Player("me", 5000, 0, 1, cards), Player("boss", 9000, 1) } },
            () => me.txtDiem.text == "9");
        Assert.Same(t.lstCard[10], me.imgCard2.sprite);
        Assert.True(t.lstPlayer[1].GetComponent<PlayerObj>().imgHost.activeSelf);

        // game_finish lists players in seat order. moneyWin gets a sign and separators ("+1,000",
        // "-1,000"), and money replaces the seat's balance.
        s.Receive("game_finish", new { gamePlayerInfos = new[] { new { money = 6000, moneyWin = 1000, resultType = 1 }, new { money = 8000, moneyWin = -1000, resultType = 0 } } },
            () => me.txtMoneyWin.text == "+1,000");
        Assert.Equal("-1,000", t.lstPlayer[1].GetComponent<PlayerObj>().txtMoneyWin.text);
        Assert.Equal("6,000", Seat(0, "Tien"));
    }

    [Fact]
    public void PressingReadyOrRevealStopsItsCountdownAndTwoUpdatesDealOnce() {
        using var s = new Scene();
        Join(s);
        var me = t.lstPlayer[0].GetComponent<PlayerObj>();
        s.Receive("game_finish", new { gamePlayerInfos = new[] { new { money = 6000, moneyWin = 1000, resultType = 1 } } }, () => me.txtMoneyWin.text == "+1,000");
        // A finished round starts a ready countdown. Pressing ready must stop it, so twelve frames
        // later only the one manual game_ready has gone out.
        s.Frames(2);
        t.btnReady();
        s.Frames(12);
        Assert.Equal(1, s.Count("game_ready"));

        var play = new { state = 1, isReadyAll = 1, gamePlayerInfos = new[] { Player("me", 5000, 0), Player("boss", 9000, 1) } };
        // The same play update arrives twice, but the table must deal only once. The reveal press
        // then stops its own countdown, so a single game_lat_bai is sent.
        s.Send("game_update_section", play);
        s.Send("game_update_section", play);
        Assert.True(s.RunUntil(() => t.buttonLatBai.activeSelf));
        t.btnLatBai();
        s.Frames(13);
        Assert.Equal(1, s.Count("game_lat_bai"));
    }

    [Fact]
    public void TheBankersCountdownSendsOneStartAndNoneOnceNotAllAreReady() {
        using var s = new Scene();
        Join(s, 0, 1);
        // Each update carries a new balance for "boss", so the wait can tell one update from the
        // next by the money shown at seat 1.
        void Update(int ready, long boss) => s.Receive("game_update_section", new { state = 0, isReadyAll = ready,
            gamePlayerInfos = new[] { Player("me", 5000, 1), Player("boss", boss, 0) } }, () => Seat(1, "Tien") == Utils._toPrettyString(boss));
        // Two all-ready updates in a row still yield a single game_start after eight frames.
        Update(1, 9100);
        Update(1, 9200);
        s.Frames(8);
        Assert.Equal(1, s.Count("game_start"));
        // An update with isReadyAll 0 after an all-ready one means no game_start follows.
        Update(1, 9300);
        Update(0, 9400);
        s.Frames(8);
        Assert.Equal(0, s.Count("game_start"));
    }

    [Fact]
    public void TheBankerStartsAndSpectatorsCannotAct() {
        using var s = new Scene();
        Join(s, 0, 1);
        // The start button is hidden first, so its return proves the all-ready update reached the
        // banker.
        t.buttonBatDau.SetActive(false);
        s.Receive("game_update_section", new { state = 0, isReadyAll = 1, gamePlayerInfos = new[] { Player("me", 5000, 1), Player("boss", 9000, 0) } },
            () => t.buttonBatDau.activeSelf);
        t.btnStartGame();
        Assert.Equal(7, (int)s.Sent("game_start")["roomId"]);

        // Joining with state 1 seats "me" as a spectator. The timer says "Đang xem...", and the
        // ready and reveal presses send nothing.
        Join(s, 1);
        Assert.Equal("Đang xem...", t.txtTimer.text);
        t.btnReady();
        t.btnLatBai();
        Assert.False(s.WasSent("game_ready") || s.WasSent("game_lat_bai"));
    }

    [Fact]
    public void LeavingAsksDuringARoundAndKickOrBackGoesToTheRooms() {
        using var s = new Scene();
        Join(s);
        // A state 1 update hides the ready button, so the wait ends with a round running.
        s.Receive("game_update_section", new { state = 1, isReadyAll = 1, gamePlayerInfos = new[] { Player("me", 5000, 0), Player("boss", 9000, 1) } },
            () => !t.buttonReady.activeSelf);
        // During a round, leaving asks for confirmation first. Cancelling and asking again leaves
        // the confirm panel up, and nothing is sent until OK is pressed.
        ui.btnLeaveRoom();
        ui.btnHuy_LeaveRoom();
        ui.btnLeaveRoom();
        Assert.True(Shown(ui.panelLeaveRoom));
        Assert.False(s.WasSent("game_leave_room"));
        ui.btnLeaveRoom_OK();
        Assert.Equal(7, (int)s.Sent("game_leave_room")["roomId"]);
        Assert.True(Shown(ui.panelSelectRoom));

        var kick = new { status = 0, message = "Bạn bị mời ra khỏi phòng" };
        Join(s);
        // A kick shows its message in txtLogKickRoom; confirming it returns to the room list and
        // closes the table.
        s.Receive("game_kick_room", kick, () => ui.txtLogKickRoom.text == kick.message);
        ui.btnKickroom();
        Assert.False(ui.panelKickRoom.activeSelf);
        Assert.True(Shown(ui.panelSelectRoom));
        Assert.False(ui.panel_3cay.activeSelf);
        Join(s);
        s.Receive("game_kick_room", kick, () => Shown(ui.panelKickRoom));

        // Back from the room list hides the list and its rows.
        ui.btnBack();
        Assert.False(ui.panelSelectRoom.activeSelf);
        Assert.False(ui.lstRoom[0].activeSelf);
    }

    [Fact]
    public void FeedbackSendsFiveToHundredCharacters() {
        using var s = new Scene();
        ui.panelReport.SetActive(false);
        ui.btnReport();
        Assert.True(ui.panelReport.activeSelf);
        // "hay" has 3 characters, below the 5 minimum, so only the error shows. "Game rất hay" has
        // 12 characters and is sent, and the panel closes.
        ui.inpReport.text = "hay";
        ui.btnReport_XacNhan();
        Assert.Equal("phản hồi phải có từ 5 - 100 ký tự", ui.txtLog.text);
        Assert.False(s.WasSent("user_report"));

        ui.inpReport.text = "Game rất hay";
        ui.btnReport_XacNhan();
        Assert.Equal("Game rất hay", (string)s.Sent("user_report")["content"]);
        Assert.False(ui.panelReport.activeSelf);
    }
}
