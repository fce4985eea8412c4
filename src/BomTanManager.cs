using UnityEngine;

public class BomTanManager : MonoBehaviour {

    public static BomTanManager instance;
    public GameObject btnTuQuayActive;
    public bool enableSieuToc;
    public bool enableTuQuay;
    public bool isPlaying;
    public bool isShowing;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    public void _BatDauQuay() {
    }

    public void updateHuMoney() {
    }
}
