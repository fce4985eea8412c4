/*
 * Switches between the management tabs. showTab highlights the chosen tab button, shows its panel
 * and hides the rest, then starts that tab's data load through the other managers' singletons.
 * Before that it resets QuanLyDaiLyManager's groupType and timeType to their defaults. On the two
 * agency tabs it scales the edit panel, and on the first-level tab also the message button, in or
 * out by the stored user type.
 */
using UnityEngine;
using UnityEngine.UI;
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Events;
using SimpleJSON;

public class QuanLyManager : MonoBehaviour {
	public static QuanLyManager instance;
    /// <summary>
    /// Tab indices, which also serve as positions in tabButtons and tabPanels.
    /// </summary>
    public static readonly int TAB_THONG_TIN = 0, TAB_DAI_LY_CAP1 = 1, TAB_DAI_LY_CAP2 = 2, TAB_GIFT_CODE = 3, TAB_NGUOI_DUNG = 4, TAB_GIOI_THIEU = 5;
	private int currentTab = 0;
	public GameObject[] tabButtons;
	public GameObject[] tabPanels;
    public GameObject panelEditAgeny;
    public GameObject panelContentThongKe;
    public GameObject btnShowPanelSendMessage;

    public Dropdown myDropdown;
	// Use this for initialization
	void Awake () {
		if (instance != null)
			return;
		
		instance = this;

	}

	/// <summary>
	/// A tab at or beyond tabButtons.Length skips the highlight loop. The group and time defaults
	/// are set before showData runs, so the agency request uses them.
	/// </summary>
	public void showTab(int tab)
	{
        int oldUserType = PlayerPrefs.GetInt("usertype");
		currentTab = tab;
        QuanLyDaiLyManager.instance.groupType = Constant.GROUP_TYPE_MONTH;
        QuanLyDaiLyManager.instance.timeType = Constant.TIME_TYPE_CURRENT;

		if(tab < tabButtons.Length)
		{
			for(int i = 0; i < tabButtons.Length; i++)
			{
				if(tab == i)
				{
					tabButtons[i].transform.GetChild(0).GetComponent<Text>().color = new Color(255,255,0,255);
					tabButtons[i].transform.GetChild(1).GetComponent<Image>().gameObject.SetActive(true);
					tabPanels[i].SetActive(true);
				}
				else
				{
					tabButtons[i].transform.GetChild(0).GetComponent<Text>().color = new Color(255,255,255,255);
					tabButtons[i].transform.GetChild(1).GetComponent<Image>().gameObject.SetActive(false);
					tabPanels[i].SetActive(false);
				}
			}
		}	
        if (tab == TAB_DAI_LY_CAP1 || tab == TAB_DAI_LY_CAP2)
        {
            // For the agency tabs this shows the panel even when the highlight loop was skipped.
            tabPanels[tab].SetActive(true);
        }
		
        if(currentTab == TAB_THONG_TIN)
        {
            QuanLyThongTinManager.instance.showData();
        }else if (currentTab == TAB_DAI_LY_CAP1)
        {
            // Scaling to zero hides the controls while they stay active. User type 9999 sees them
            // on the first-level tab, and user type 1 sees the edit panel on the second-level tab.
            if(oldUserType == 9999)
            {
                panelEditAgeny.transform.localScale = new Vector3(1, 1, 1);
                btnShowPanelSendMessage.transform.localScale = new Vector3(1, 1, 1);
            }else
            {
                panelEditAgeny.transform.localScale = new Vector3(0, 0, 0);
                btnShowPanelSendMessage.transform.localScale = new Vector3(0, 0, 0);
            }
             QuanLyDaiLyManager.instance.showData(Constant.VIEW_FOR_AGENCY_1);
        }else if(currentTab == TAB_DAI_LY_CAP2)
        {
            if(oldUserType == 1)
            {
                panelEditAgeny.transform.localScale = new Vector3(1, 1, 1);
            }else
            {
                panelEditAgeny.transform.localScale = new Vector3(0, 0, 0);
            }
            QuanLyDaiLyManager.instance.showData(Constant.VIEW_FOR_AGENCY_2);
        }
		else if(currentTab == TAB_GIFT_CODE) 
		{
			ThongKeDaiLyManager.instance.clickBtnGiftCode(0);
		}
		else if(currentTab == TAB_GIOI_THIEU) 
		{
			QuanLyDaiLyManager.instance.getPresentLogAdmin();
		}
	}
}
