/*
 * Holds references to the history, help and round-detail panels, each in a mobile and a web
 * variant, for other code to fill in. It also closes the shared background panel. A static
 * instance is set on the first Awake, and currentPanel records whether a panel is open.
 * hidePanelBackground acts only when that flag is 1: it hides the background, asks DoProgress to
 * close its result history and resets the flag, so a second call does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PanelManager : MonoBehaviour
{
    public static PanelManager instance;

    public GameObject panelBackGround;
    public int currentPanel = 0;//0: chua vao panel, 1: dang o panel

    public GameObject imgTitle;
    public Sprite[] imgsTitle;
    public Sprite[] imgsBackground;

    public GameObject historyTaiXiuMobile, historyTaiXiuWeb, contentHistoryTaiXiMobile,
        contentHistoryTaiXiuWeb, panelActiveHistoryTaiXiuMobile, panelActiveHistoryTaiXiuWeb;
    public GameObject panelHelpTaiXiuMobile, panelHelpTaiXiuWeb;
    public GameObject panelChiTietTaiXiuMobile, panelChiTietTaiXiuWeb;
    public GameObject chiTietPhienTaiContentMobile, chiTietPhienXiuContentMobile,
        chiTietPhienTaiContentWeb, chiTietPhienXiuContentWeb, scrollViewChiTietTaiMobile, scrollViewChiTietXiuMobile, 
        scrollViewChiTietTaiWeb, scrollViewChiTietXiuWeb, chiTietPhienTaiItemMobile, chiTietPhienTaiItemWeb, chiTietPhienXiuItemMobile, chiTietPhienXiuItemWeb;

    public Text chiTietPhienSectionTextMobile, chiTietPhienTaiDatTextMobile, chiTietPhienTaiHoanTextMobile, chiTietPhienXiuDatTextMobile, chiTietPhienXiuHoanTextMobile;
    public Text chiTietPhienSectionTextWeb, chiTietPhienTaiDatTextWeb, chiTietPhienTaiHoanTextWeb, chiTietPhienXiuDatTextWeb, chiTietPhienXiuHoanTextWeb;
    public Image chiTietPhienDice1ImageViewMobile, chiTietPhienDice2ImageViewMobile, chiTietPhienDice3ImageViewMobile, chiTietPhienDice1ImageViewWeb, chiTietPhienDice2ImageViewWeb, chiTietPhienDice3ImageViewWeb;
    public Text chiTietPhienTongTextMobile, chiTietPhienTongTextWeb;
    public GameObject imgLightTaiMobile, imgLightXiuMobile, imgLightTaiWeb, imgLightXiuWeb;

    /// <summary>
    /// Only the first PanelManager to wake becomes the instance. Later ones keep running but cannot
    /// be reached through it.
    /// </summary>
    public void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    public void hidePanelBackground()
    {
        if (currentPanel == 1)
        {
            panelBackGround.SetActive(false);
            DoProgress.instance.closeResultHistory();
            currentPanel = 0;
        }
    }
}
