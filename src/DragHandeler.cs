using UnityEngine;

public class DragHandeler : MonoBehaviour {

    public static DragHandeler instance;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    public void _HideBat() {
    }

    public bool _IsShowKetQua() {
        return false;
    }

    public void _ShowBat(bool p0) {
    }

    public void autoHideBat() {
    }
}
