using UnityEngine;

public class DragHandeler : MonoBehaviour {

    public static DragHandeler instance;
    // The bowl covers the result
    private bool isCover;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    // Lifts the bowl (by the player, autoHideBat or a new round): the result shows and the held money is updated.
    public void _HideBat() {
        if (isCover) {
            isCover = false;
            GameManager.instance.updateMoney();
        }
        gameObject.SetActive(false);
    }

    public bool _IsShowKetQua() {
        return !isCover;
    }

    // newResult: covers a new result; false: leaves the bowl as it is (covering or lifted).
    public void _ShowBat(bool newResult) {
        if (newResult) {
            isCover = true;
            GameManager.instance._lockUpdateMoney();
        }
        gameObject.SetActive(isCover);
    }

    public void autoHideBat() {
        _HideBat();
    }
}
