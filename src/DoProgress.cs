using System.Collections.Generic;
using UnityEngine;
using BestHTTP.SocketIO;
using System.Collections.Generic;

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
        GameManager.instance.panelAlertInformation.SetActive(false);
    }

    public void closeResultHistory() {
        GameManager.instance.scrollResultHistory.SetActive(false);
    }

    public void displayGamePlayKimCuong() {
    }

    public void displayHistoryBomTan(string nicknameShow) {
    }

    public void displayHistoryMini3Cay(string nicknameShow) {
        GameManager.instance.pageHistoryGame3Cay = 1;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("nickname", nicknameShow);
        data.Add("page", GameManager.instance.pageHistoryGame3Cay);
        Managers.Instance.ClientSendEventToServer("mini_ba_cay_play_history", data);
        GameManager.instance.panelHitoryMini3Cay.SetActive(true);
    }

    public void displayHistoryMiniCaoThap(string nicknameShow) {
        GameManager.instance.pageHistoryMiniCaoThap = 1;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("nickname", nicknameShow);
        data.Add("page", GameManager.instance.pageHistoryMiniCaoThap);
        Managers.Instance.ClientSendEventToServer("mini_cao_thap_play_history", data);
        GameManager.instance.panelHisroryMiniCaoThap.SetActive(true);
    }

    // Mở lịch sử Tài Xỉu của nicknameShow; GameManager.TAI_XIU_PLAY_HISTORY điền bảng.
    public void displayResultHistory(string nicknameShow) {
        PanelManager.instance.panelBackGround.SetActive(true);
        PanelManager.instance.currentPanel = 1;
        GameManager.instance.scrollResultHistory.SetActive(true);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("nickname", nicknameShow);
        data.Add("page", 1);
        Managers.Instance.ClientSendEventToServer("tai_xiu_play_history", data);
    }

    public void displayResultHistoryMinipoker(string nicknameShow) {
        GameManager.instance.pageHistoryMiniPoker = 1;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("nickname", nicknameShow);
        data.Add("page", GameManager.instance.pageHistoryMiniPoker);
        Managers.Instance.ClientSendEventToServer("mini_poker_play_history", data);
        GameManager.instance.panelHistoryMiniPoker.SetActive(true);
    }

    public void get_no_hu_list(Socket socket, Packet packet, params object[] args) {
    }

    public void getFreeSpinGame(int p0, int p1) {
    }

    public void getInfomationDuDay() {
    }

    public void showTabEvent(int p0) {
    }

    // Phòng Tài Xỉu (roomType 0) chơi bằng diamond: hiện số dư diamond của phòng.
    public void taiXiuUpdateRoomTypeUI() {
        GameManager.instance.currentDiamond.text = GameManager.instance._toPrettyString(GameManager.instance.gold);
    }
}
