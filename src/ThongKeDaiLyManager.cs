using System.Collections.Generic;
using UnityEngine;

public class ThongKeDaiLyManager : MonoBehaviour {

    public static ThongKeDaiLyManager instance;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    // Tab gift code: hỏi nhật ký gift code của loại đã chọn (Constant.GIFT_CODE_TYPE_*), như getPresentLogAdmin.
    public void clickBtnGiftCode(int type) {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("type", type);
        Managers.Instance.ClientSendEventToServer("admin_get_gift_code_log", data);
    }
}
