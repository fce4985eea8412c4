/*
 * Connects the xi dach table to the room flow shared with ba cay. Most buttons hand straight on to
 * ThreeTreesManager, and this class itself handles only leaving a room and the room list reply.
 * Start subscribes to game_room_list. btnBackToSelectRoom switches back to the room panel, sends
 * the leave event and asks for the list again.
 */
using BestHTTP.SocketIO;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public class XiDachManager : MonoBehaviour {

    public static XiDachManager instance;

    /// <summary>
    /// Compared with UIManager.gameType to pick out xi dach room lists, and sent as the game in the
    /// leave request.
    /// </summary>
    int gameType = Constant.GAME_TYPE_XI_DACH;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    void Start() {
        Managers.Instance.ClientListenEventFromServer("game_room_list", OnGameRoomList);
    }

    // Room requests as in ba cay: ThreeTreesManager sends them with UIManager.gameType (13 here).
    public void btnBack() {
        ThreeTreesManager.Instance.btnBack();
    }

    public void btnBackToSelectRoom() {
        UIManager.instance.ActiveObject(UIManager.instance.panelSelectRoom);
        UIManager.instance.DeActiveObject(UIManager.instance.panel_XiDzach);

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", UIManager.instance.roomType);
        data.Add("gameType", gameType);
        data.Add("roomId", UIManager.instance.id_JoinRoom);

        Managers.Instance.ClientSendEventToServer("game_leave_room", data);
        // The new list is asked for right after the leave request, without waiting for any reply
        // to it.
        GameRoomList(UIManager.instance.roomType);
    }

    public void btnHelp() {
        ThreeTreesManager.Instance.btnHelp();
    }

    public void btnJoinRoom_NoPass(int id_JoinRoom) {
        ThreeTreesManager.Instance.btnJoinRoom_NoPass(id_JoinRoom);
    }

    public void btnJoinRoom_Pass(int id_JoinRoom, string txtMatKhauRoom) {
        ThreeTreesManager.Instance.btnJoinRoom_Pass(id_JoinRoom, txtMatKhauRoom);
    }

    public void btnKickRoom() {
        GameRoomList(UIManager.instance.roomType);
    }

    public void btnPlayNow(int roomType) {
        ThreeTreesManager.Instance.btnPlayNow(roomType);
    }

    public void btnRefresh() {
        ThreeTreesManager.Instance.btnRefresh();
    }

    public void GameCreateRoom(int roomType, long bet_CreateRoom, string txtMKCreateRoom) {
        ThreeTreesManager.Instance.btnCreateRoom(roomType, bet_CreateRoom, txtMKCreateRoom);
    }

    public void GameRoomList(int roomType) {
        ThreeTreesManager.Instance.GetRoomList(roomType);
    }

    // The xi dach room list, shown in the room rows shared with ba cay
    private void OnGameRoomList(Socket socket, Packet packet, params object[] args) {
        // The same event may carry another game's room list, so a reply is dropped while another
        // game is selected.
        if (UIManager.instance.gameType != gameType) return;
        JSONNode data = JSON.Parse(packet.ToString());
        UIManager.instance.DeActiveObject(UIManager.instance.panelLoading);

        if (data[1]["status"].AsInt == 0) {
            JSONNode gameRooms = data[1]["gameRooms"];
            // Rows are reused and only the shortfall is created: with 5 rows and 8 rooms, 3 are
            // added; with 3 rooms, only rows 0 to 2 are refilled.
            for (int i = UIManager.instance.lstRoom.Count; i < gameRooms.Count; ++i) {
                // The false keeps the prefab's local position and scale under contentRoom.
                UIManager.instance.lstRoom.Add(Instantiate(UIManager.instance.roomPrefabs, UIManager.instance.contentRoom, false));
            }
            for (int i = 0; i < gameRooms.Count; ++i) {
                UIManager.instance.lstRoom[i].SetActive(true);
                UIManager.instance.lstRoom[i].GetComponent<RoomObj>().SetInfoRoom(gameRooms[i]["roomId"].AsInt, gameRooms[i]["bet"].AsLong,
                    gameRooms[i]["currentPlayer"].AsInt, gameRooms[i]["maxPlayer"].AsInt, gameRooms[i]["isPassword"].AsInt, UIManager.instance.roomType);
            }
        } else {
            UIManager.instance.ActiveObject(UIManager.instance.panelDialog);
            UIManager.instance.txtLog.text = data[1]["message"];
        }
    }
}
