using System.Collections.Generic;
using UnityEngine;

public class ThongKeDaiLyManager : MonoBehaviour {

    public static ThongKeDaiLyManager instance;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    // Gift code tab: asks for the gift code log of the chosen type (Constant.GIFT_CODE_TYPE_*), as getPresentLogAdmin does.
    public void clickBtnGiftCode(int type) {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("type", type);
        Managers.Instance.ClientSendEventToServer("admin_get_gift_code_log", data);
    }
}
