using UnityEngine;
using BestHTTP.SocketIO;

public class SlotMachine3x5Manager : MonoBehaviour {

    public static SlotMachine3x5Manager Instance;
    public GameObject buttonSieuToc;
    public GameObject imgGold;
    public GameObject imgSilver;
    public bool isSieuToc;
    public GameObject panelMucCuoc_Gold;
    public GameObject panelMucCuoc_Silver;
    public Sprite SieuToc_ON;

    void Awake() {
        if (Instance != null)
            return;
        Instance = this;
    }

    public void btnChonMucCuoc(int p0) {
    }

    public void OnTamQuocPlayHistory(Socket socket, Packet packet, params object[] args) {
    }

    public void OnTamQuocStart(Socket socket, Packet packet, params object[] args) {
    }

    public void PlayHistory(string nicknameShow) {
    }

    public void slot35_get_free_spin(Socket socket, Packet packet, params object[] args) {
    }

    public void updateHuMoney() {
    }
}
