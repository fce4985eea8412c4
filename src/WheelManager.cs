using UnityEngine;
using BestHTTP.SocketIO;

public class WheelManager : MonoBehaviour {

    public static WheelManager instance;
    public int luckySpinLeft;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    public void lucky_spin_start(Socket socket, Packet packet, params object[] args) {
    }
}
