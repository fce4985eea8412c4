using UnityEngine;

public class ThongKeDaiLyManager : MonoBehaviour {

    public static ThongKeDaiLyManager instance;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    public void clickBtnGiftCode(int p0) {
    }
}
