/*
 * Handles Tai Xiu chat lines, several mini games' history and jackpot panels, the event tabs and
 * the free spin request. Most actions follow one pattern. They may reset a page counter held by
 * GameManager, then build a dictionary with nickname and page. They send a named event through
 * Managers.Instance.ClientSendEventToServer and show the panel that the reply will fill.
 * get_no_hu_list is itself a socket reply handler: it reads its reply from element 1 of the parsed
 * packet, and a nonzero status there ends it with the server's message in the alert panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP.SocketIO;
using SimpleJSON;

public class DoProgress : MonoBehaviour {

    /// <summary>
    /// Holds the first DoProgress to wake; a later copy does not replace it and is reachable only
    /// by a direct reference.
    /// </summary>
    public static DoProgress instance;
    public GameObject itemChatTaiXiu;
    public GameObject panelEvent;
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

    // A Tai Xiu chat line; userType 101 is a system notice, shown without a name.
    public void _AddTaiXiuChat(string nickname, string text, int userType) {
        GameObject item = Instantiate(itemChatTaiXiu);
        item.transform.SetParent(GameManager.instance.content.transform);
        // SetParent keeps the world scale, so under a scaled canvas the copy would get an odd
        // local scale; setting it back to one draws the line at the prefab's own size.
        item.transform.localScale = Vector3.one;
        // Only 101 changes the look; every other user type prints the nickname in #ffcc00, then ":
        // " and the text.
        if (userType == 101) {
            item.GetComponent<Text>().text = "<color=#ff0000>" + text + "</color>";
        } else {
            item.GetComponent<Text>().text = "<color=#ffcc00>" + nickname + "</color>: " + text;
        }
    }

    public void closePanelInfomation() {
        GameManager.instance.panelAlertInformation.SetActive(false);
    }

    public void closeResultHistory() {
        GameManager.instance.scrollResultHistory.SetActive(false);
    }

    // The Kim Cuong history lies in its play screen: shows that screen before the history is asked for.
    public void displayGamePlayKimCuong() {
        KimCuongManager.instance.gameObject.SetActive(true);
    }

    public void displayHistoryBomTan(string nicknameShow) {
        GameManager.instance.panelHisroryMiniBomTan.SetActive(true);
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("nickname", nicknameShow);
        // Unlike the other history openers, the page is not reset to 1 here, so the request asks
        // for whatever page pageBomTan last held.
        data.Add("page", GameManager.instance.pageBomTan);
        Managers.Instance.ClientSendEventToServer("mini_bom_tan_play_history", data);
    }

    public void displayHistoryMini3Cay(string nicknameShow) {
        // The page is reset before it goes into the request, so opening the history always starts
        // at page 1 and later paging counts on from there.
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

    // Opens the Tai Xiu history of nicknameShow; GameManager.TAI_XIU_PLAY_HISTORY fills the table.
    public void displayResultHistory(string nicknameShow) {
        PanelManager.instance.panelBackGround.SetActive(true);
        // currentPanel is set to 1 together with the background panel; the page sent below is the
        // literal 1, not a GameManager counter.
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

    // One game's jackpot winners, in MoneyTopHu's in-game jackpot list (topHuListGame*).
    public void get_no_hu_list(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        MoneyTopHu top = MoneyTopHu.instance;
        // The old rows are cleared before the status check, so an error reply leaves the list
        // empty and shows only the alert.
        UIManager.instance._ClearContent(top.topHuListGameContent);
        if (res[1]["status"].AsInt != 0) {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
            return;
        }
        // Rows follow the reply's order; an absent noHuInfos has Count 0, and the panel then opens
        // empty.
        for (int i = 0; i < res[1]["noHuInfos"].Count; i++) {
            GameObject item = Instantiate(top.topHuListGameItem);
            item.transform.SetParent(top.topHuListGameContent.transform);
            item.transform.localScale = Vector3.one;
            // The sum is taken before the string is joined, so row i shows i + 1: index 0 gives
            // "1", not "01".
            item.transform.Find("STT").GetComponent<Text>().text = i + 1 + string.Empty;
            item.transform.Find("money").GetComponent<Text>().text = GameManager.instance._toPrettyString(res[1]["noHuInfos"][i]["money"].AsLong);
            item.transform.Find("nickname").GetComponent<Text>().text = res[1]["noHuInfos"][i]["nickname"];
            item.transform.Find("time").GetComponent<Text>().text = res[1]["noHuInfos"][i]["time"];
        }
        top.topHuListGamePanel.SetActive(true);
    }

    // Remembers the asking game: GameManager.slot35_get_free_spin passes the answer on to it.
    public void getFreeSpinGame(int gameType, int roomId) {
        typeGameGetFreeSpin = gameType;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("gameType", gameType);
        data.Add("roomId", roomId);
        Managers.Instance.ClientSendEventToServer("slot35_get_free_spin", data);
    }

    // After log-in: the player's own streak and the streak event's top list.
    public void getInfomationDuDay() {
        // Both requests go out with empty payloads, one after the other; nothing here depends on
        // which reply comes back first.
        Managers.Instance.ClientSendEventToServer("get_my_du_day", new Dictionary<string, object>());
        Managers.Instance.ClientSendEventToServer("get_top_du_day", new Dictionary<string, object>());
    }

    // Opens the event panel at tab index: a tab's child 0 is its chosen look, child 1 its normal one.
    public void showTabEvent(int index) {
        panelEvent.SetActive(true);
        // An index outside the tab array selects no tab, so every tab shows its normal look.
        for (int i = 0; i < GameManager.instance.lstTabEvent.Length; i++) {
            GameManager.instance.lstTabEvent[i].transform.GetChild(0).gameObject.SetActive(i == index);
            GameManager.instance.lstTabEvent[i].transform.GetChild(1).gameObject.SetActive(i != index);
        }
    }

    // The Tai Xiu room (roomType 0) plays for diamonds: shows the room's diamond balance.
    public void taiXiuUpdateRoomTypeUI() {
        GameManager.instance.currentDiamond.text = GameManager.instance._toPrettyString(GameManager.instance.gold);
    }
}
