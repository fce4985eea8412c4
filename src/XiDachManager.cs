using BestHTTP.SocketIO;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public class XiDachManager : MonoBehaviour {

    public static XiDachManager instance;

    // Xi dach la gameType 13
    int gameType = 13;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    void Start() {
        Managers.Instance.ClientListenEventFromServer("game_room_list", OnGameRoomList);
    }

    public void btnBack() {
        for (int i = 0; i < UIManager.instance.lstRoom.Count; ++i) {
            UIManager.instance.lstRoom[i].SetActive(false);
        }
        UIManager.instance.DeActiveObject(UIManager.instance.panelLoading);
    }

    public void btnBackToSelectRoom() {
        UIManager.instance.ActiveObject(UIManager.instance.panelSelectRoom);
        UIManager.instance.DeActiveObject(UIManager.instance.panel_XiDzach);

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", UIManager.instance.roomType);
        data.Add("gameType", gameType);
        data.Add("roomId", UIManager.instance.id_JoinRoom);

        Managers.Instance.ClientSendEventToServer("game_leave_room", data);
        GameRoomList(UIManager.instance.roomType);
    }

    public void btnHelp() {
        UIManager.instance.txtLog.text = string.Empty;
    }

    public void btnJoinRoom_NoPass(int id_JoinRoom) {
        btnJoinRoom_Pass(id_JoinRoom, string.Empty);
    }

    public void btnJoinRoom_Pass(int id_JoinRoom, string txtMatKhauRoom) {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("gameType", gameType);
        data.Add("roomId", id_JoinRoom);
        data.Add("roomType", UIManager.instance.roomType);
        data.Add("password", txtMatKhauRoom);

        Managers.Instance.ClientSendEventToServer("game_join_room", data);
    }

    public void btnKickRoom() {
        GameRoomList(UIManager.instance.roomType);
    }

    public void btnPlayNow(int roomType) {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", roomType);
        data.Add("gameType", gameType);

        Managers.Instance.ClientSendEventToServer("game_play_now", data);
    }

    public void btnRefresh() {
        UIManager.instance.txtLog.text = string.Empty;
        GameRoomList(UIManager.instance.roomType);
    }

    public void GameCreateRoom(int roomType, long bet_CreateRoom, string txtMKCreateRoom) {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", roomType);
        data.Add("gameType", gameType);
        data.Add("bet", bet_CreateRoom);
        data.Add("password", txtMKCreateRoom);

        Managers.Instance.ClientSendEventToServer("game_create_room", data);
    }

    public void GameRoomList(int roomType) {
        UIManager.instance.DeActiveObject(UIManager.instance.panelLoading);

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", roomType);
        data.Add("gameType", gameType);

        Managers.Instance.ClientSendEventToServer("game_room_list", data);
    }

    // Danh sach phong xi dach, hien o cac dong phong chung voi ba cay
    private void OnGameRoomList(Socket socket, Packet packet, params object[] args) {
        if (UIManager.instance.gameType != gameType) return;
        JSONNode data = JSON.Parse(packet.ToString());
        UIManager.instance.DeActiveObject(UIManager.instance.panelLoading);

        if (data[1]["status"].AsInt == 0) {
            JSONNode gameRooms = data[1]["gameRooms"];
            for (int i = UIManager.instance.lstRoom.Count; i < gameRooms.Count; ++i) {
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
