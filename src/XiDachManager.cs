using UnityEngine;

public class XiDachManager : MonoBehaviour {

    public static XiDachManager instance;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    public void btnBack() {
    }

    public void btnBackToSelectRoom() {
    }

    public void btnHelp() {
    }

    public void btnJoinRoom_NoPass(int id_JoinRoom) {
    }

    public void btnJoinRoom_Pass(int id_JoinRoom, string txtMatKhauRoom) {
    }

    public void btnKickRoom() {
    }

    public void btnPlayNow(int roomType) {
    }

    public void btnRefresh() {
    }

    public void GameCreateRoom(int roomType, long bet_CreateRoom, string txtMKCreateRoom) {
    }

    public void GameRoomList(int roomType) {
    }
}
