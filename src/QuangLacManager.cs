/*
 * Drives one slot game's screen from socket replies: spin results, play history, free spin counts
 * with jackpot events, and the jackpot counter. Each handler reads its reply from element 1 of the
 * parsed packet, and a nonzero status shows the server's message instead. updateHuMoney tweens the
 * private huMoney toward the value held by MoneyTopHu. Update writes huMoney to txtHu every frame,
 * so the counter visibly rolls over one second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP.SocketIO;
using SimpleJSON;
using TMPro;

public class QuangLacManager : MonoBehaviour {

    public static QuangLacManager instance;

    [Header("Spin result")]
    public List<GameObject> slotElement;
    public List<Sprite> slotImage;
    public TextMeshProUGUI txtHu;
    public TextMeshProUGUI txtMoneyWin;
    public GameObject panelFreeSpin;
    public Text txtFreeSpin;
    public GameObject panelEvent;
    public GameObject[] lstRoomEvent;

    [Header("History")]
    public GameObject contentHistory;
    public GameObject itemHistory;
    public GameObject panelActionHistory;

    private long huMoney;
    /// <summary>
    /// Passed to logicHideShowBtnNextBack with each history reply; nothing in this class changes it
    /// from 1.
    /// </summary>
    private int pageHistory = 1;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    void Update() {
        if (txtHu != null) {
            txtHu.SetText(GameManager.instance._toPrettyString(huMoney));
        }
    }

    public void OnQuangLacHistory(Socket socket, Packet packet, params object[] args) {
        JSONNode data = JSON.Parse(packet.ToString());
        // Cleared before the status check, so an error reply leaves an empty list.
        UIManager.instance._ClearContent(contentHistory);
        if (data[1]["status"].AsInt != 0) {
            ProfileUser.Instance.showAlertInfomationPanel(data[1]["message"]);
            return;
        }
        GameManager.instance.logicHideShowBtnNextBack(data[1], panelActionHistory, pageHistory);
        JSONNode logs = data[1]["slot35Logs"];
        for (int i = 0; i < logs.Count; i++) {
            GameObject g = Instantiate(itemHistory);
            g.transform.SetParent(contentHistory.transform);
            g.transform.localScale = Vector3.one;
            g.transform.Find("phien").GetComponent<Text>().text = logs[i]["session"];
            g.transform.Find("time").GetComponent<Text>().text = logs[i]["time"];
            g.transform.Find("cuoc").GetComponent<Text>().text = GameManager.instance._toPrettyString(logs[i]["bet"].AsLong);
            g.transform.Find("nhan").GetComponent<Text>().text = GameManager.instance._toPrettyString(logs[i]["receiveMoney"].AsLong);
        }
    }

    // A spin's result: the cells' symbols, the money won and the free spins left.
    public void OnQuangLacStart(Socket socket, Packet packet, params object[] args) {
        JSONNode data = JSON.Parse(packet.ToString());
        if (data[1]["status"].AsInt != 0) {
            ProfileUser.Instance.showAlertInfomationPanel(data[1]["message"]);
            return;
        }
        JSONNode slotMachines = data[1]["slotMachines"];
        for (int i = 0; i < slotMachines.Count; i++) {
            // Cell i takes the sprite at the i-th index sent, so slotElement needs at least as
            // many cells as the reply has values and slotImage must cover every index sent.
            slotElement[i].GetComponent<Image>().sprite = slotImage[slotMachines[i].AsInt];
        }
        txtMoneyWin.SetText(GameManager.instance._toPrettyString(data[1]["moneyWin"].AsLong));
        showFreeSpin(data[1]["freeSpin"]);
    }

    public void slot35_get_free_spin(Socket socket, Packet packet, params object[] args) {
        JSONNode data = JSON.Parse(packet.ToString());
        for (int i = 0; i < lstRoomEvent.Length; i++) {
            // Every room's event mark is shrunk to zero first, so an error reply, or one with no
            // event infos, leaves all of them hidden.
            lstRoomEvent[i].transform.localScale = new Vector3(0, 0, 0);
        }
        if (data[1]["status"].AsInt == 0) {
            showFreeSpin(data[1]["freeSpin"]);
            // A missing jackpotEventInfos key compares equal to null and hides the event panel.
            if (data[1]["jackpotEventInfos"] != null) {
                panelEvent.SetActive(true);
                GameManager.instance.checkRenderEventMiniGame(data[1]["jackpotEventInfos"], lstRoomEvent);
            } else {
                panelEvent.SetActive(false);
            }
        }
    }

    void showFreeSpin(JSONNode freeSpin) {
        int count = freeSpin["count"].AsInt;
        // A missing count reads as 0: the panel hides and the text shows "0".
        panelFreeSpin.SetActive(count > 0);
        txtFreeSpin.text = count + "";
    }

    // The jackpot of the game's first room: entry 0 of slot35Room (huInfo.gameQuangLac).
    public void updateHuMoney() {
        // With an empty jackpot list the method returns and the counter keeps its last value.
        if (MoneyTopHu.instance.huInfo.gameQuangLac.Count == 0)
            return;
        // The tween reads huMoney as its start, so each update rolls on from the value shown
        // rather than from zero.
        DG.Tweening.DOTween.To(() => huMoney, x => huMoney = x, MoneyTopHu.instance.huInfo.gameQuangLac[0][0], 1f);
    }
}
