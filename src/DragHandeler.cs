using UnityEngine;

public class DragHandeler : MonoBehaviour {

    public static DragHandeler instance;
    // Bát đang úp lên kết quả
    private bool isCover;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    // Mở bát (người chơi mở, autoHideBat, hoặc ván mới): kết quả hiện ra, tiền đang chờ được cập nhật.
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

    // newResult: úp bát lên kết quả mới; false: giữ bát như đang có (úp hay đã mở).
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
