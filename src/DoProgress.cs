using System.Collections.Generic;
using UnityEngine;
using BestHTTP.SocketIO;

public class DoProgress : MonoBehaviour {

    public static DoProgress instance;
    public GameObject itemChatTaiXiu;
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

    // Dòng chat Tài Xỉu; userType 101 là dòng nhắc của hệ thống, không có tên.
    public void _AddTaiXiuChat(string nickname, string text, int userType) {
        GameObject item = Instantiate(itemChatTaiXiu);
        item.transform.SetParent(GameManager.instance.content.transform);
        item.transform.localScale = Vector3.one;
        if (userType == 101) {
            item.GetComponent<UnityEngine.UI.Text>().text = "<color=#ff0000>" + text + "</color>";
        } else {
            item.GetComponent<UnityEngine.UI.Text>().text = "<color=#ffcc00>" + nickname + "</color>: " + text;
        }
    }

    public void closePanelInfomation() {
    }

    public void closeResultHistory() {
    }

    public void displayGamePlayKimCuong() {
    }

    public void displayHistoryBomTan(string nicknameShow) {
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

    // Sau đăng nhập: số dây của mình và bảng top sự kiện dư dây.
    public void getInfomationDuDay() {
        Managers.Instance.ClientSendEventToServer("get_my_du_day", new Dictionary<string, object>());
        Managers.Instance.ClientSendEventToServer("get_top_du_day", new Dictionary<string, object>());
    }

    public void showTabEvent(int p0) {
    }

    public void taiXiuUpdateRoomTypeUI() {
    }
}
