using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class BomTanManager : MonoBehaviour {

    public static BomTanManager instance;
    public GameObject btnTuQuayActive;
    public bool enableSieuToc;
    public bool enableTuQuay;
    public bool isPlaying;
    public bool isShowing;

    [SerializeField] private TextMeshProUGUI txtHu;
    private long huMoney;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    void OnEnable() {
        isShowing = true;
    }

    void OnDisable() {
        isShowing = false;
    }

    // Asks for a spin; the auto-spin button stays hidden until MINI_BOM_TAN_START answers.
    public void _BatDauQuay() {
        isPlaying = true;
        btnTuQuayActive.SetActive(false);
        GameManager.instance._lockUpdateMoney();
        Managers.Instance.ClientSendEventToServer("mini_bom_tan_start", new Dictionary<string, object>());
    }

    // Auto: GameManager.RotateBonusBomTan asks for the next spin once the bonus reels stop.
    public void btnTuQuay() {
        enableTuQuay = !enableTuQuay;
    }

    // Fast: the reels and the bonus reels stop in half the frames.
    public void btnSieuToc() {
        enableSieuToc = !enableSieuToc;
    }

    // The amounts come with update_mini_game_room_money; until then the list is empty.
    public void updateHuMoney() {
        if (MoneyTopHu.instance.huInfo.miniBomTanRoom.Count == 0)
            return;
        DG.Tweening.DOTween.To(() => huMoney, x => { huMoney = x; txtHu.SetText(GameManager.instance._toPrettyString(x)); }, MoneyTopHu.instance.huInfo.miniBomTanRoom[0][0], 1f);
    }
}
