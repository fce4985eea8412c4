using UnityEngine;
using BestHTTP.SocketIO;

public class QuangLacManager : MonoBehaviour {

    public static QuangLacManager instance;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    public void OnQuangLacHistory(Socket socket, Packet packet, params object[] args) {
    }

    public void OnQuangLacStart(Socket socket, Packet packet, params object[] args) {
    }

    public void slot35_get_free_spin(Socket socket, Packet packet, params object[] args) {
    }

    public void updateHuMoney() {
    }
}
