using System.Collections.Generic;
using UnityEngine;
using BestHTTP.SocketIO;

public class DoProgress : MonoBehaviour {

    public static DoProgress instance;
    public int TaiCurrentSortGroup;
    public int TaiCurrentSortType;
    public int typeGameGetFreeSpin;
    public int XiuCurrentSortGroup;
    public int XiuCurrentSortType;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    public void _AddTaiXiuChat(string nickname, string text, int userType) {
    }

    public void closePanelInfomation() {
    }

    public void closeResultHistory() {
    }

    // Lịch sử kim cương nằm trong màn chơi kim cương: hiện màn chơi trước khi xin lịch sử.
    public void displayGamePlayKimCuong() {
        KimCuongManager.instance.gameObject.SetActive(true);
    }

    public void displayHistoryBomTan(string nicknameShow) {
        GameManager.instance.panelHisroryMiniBomTan.SetActive(true);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("nickname", nicknameShow);
        data.Add("page", GameManager.instance.pageBomTan);
        Managers.Instance.ClientSendEventToServer("mini_bom_tan_play_history", data);
    }

    public void displayHistoryMini3Cay(string nicknameShow) {
    }

    public void displayHistoryMiniCaoThap(string nicknameShow) {
    }

    public void displayResultHistory(string nicknameShow) {
    }

    public void displayResultHistoryMinipoker(string nicknameShow) {
    }

    public void get_no_hu_list(Socket socket, Packet packet, params object[] args) {
    }

    public void getFreeSpinGame(int p0, int p1) {
    }

    public void getInfomationDuDay() {
    }

    public void showTabEvent(int p0) {
    }

    public void taiXiuUpdateRoomTypeUI() {
    }
}
