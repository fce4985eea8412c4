/*
 * Handles the lucky wheel's spin reply. It logs the reply, then on status 0 stores the spins left,
 * updates GameManager's counter text and shows the win panel; on any other status it shows the
 * server's message.
 */
using UnityEngine;
using UnityEngine.UI;
using BestHTTP.SocketIO;
using SimpleJSON;

public class WheelManager : MonoBehaviour {

    public static WheelManager instance;
    public int luckySpinLeft;
    public GameObject panelResult;
    public Text txtResult;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    // The lucky wheel's result: the money won and the spins left.
    public void lucky_spin_start(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        Utils.showLog(res[1].ToString());
        if (res[1]["status"].AsInt == 0) {
            luckySpinLeft = res[1]["luckySpinLeft"].AsInt;
            // With 3 spins left the text reads "3 Lượt".
            GameManager.instance.txtTotalLuckWheel.text = luckySpinLeft + " Lượt";
            txtResult.text = GameManager.instance._toPrettyString(res[1]["moneyWin"].AsLong);
            panelResult.SetActive(true);
        } else {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }
}
