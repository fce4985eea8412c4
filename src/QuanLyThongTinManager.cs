/*
 * Shows the signed-in account's own summary and sends notifications. showData fills the name,
 * balances and account type from PlayerPrefs and calls getData, which highlights the chosen
 * grouping button and sends two admin_get_agency_info requests, one for the current period and one
 * for the last. admin_get_agency_info puts each reply into the current or previous text fields by
 * its timeType. The message panel sends the title, content and the type chosen in QuanLyManager's
 * dropdown, and admin_send_notification reports the result in an alert. Start reads
 * QuanLyManager.instance, so that object must have run Awake first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Events;
using SimpleJSON;

public class QuanLyThongTinManager : MonoBehaviour {
    public static QuanLyThongTinManager instance;
    public Text userNameText, nicknameText, soDuText, ketSatText, loaiTaiKhoanText, prevText, currentText;
    public Text tongMuaVaoPrevText, tongMuaVaoCurrentText;
    public Text tongBanRaPrevText, tongBanRaCurrentText;
    public Text tongDongTienPrevText, tongDongTienCurrentText;
    public Text hoaHongPrevText, hoaHongCurrentText;
    public GameObject dayButton,weekButton,monthButton;
    private int groupType = Constant.GROUP_TYPE_MONTH;
	public InputField inputTitle,inputContent;
	public GameObject panelSendNotification;
	public Button btnSendMessage;
    /// <summary>
    /// Dropdown index plus one. 0 means the dropdown has not changed since the last reset, and
    /// sendMessageToServer then sends type 1.
    /// </summary>
    public int typeMessge = 0;
    void Awake ()
    {
        // Keeps the first instance; a duplicate returns without registering itself.
        if (instance != null)
            return;

        instance = this;
    }

    void Start()
    {
        Managers.Instance.ClientListenEventFromServer("admin_send_notification", new SocketIOCallback(admin_send_notification));
        Managers.Instance.ClientListenEventFromServer("admin_get_agency_info", new SocketIOCallback(admin_get_agency_info));
        // User type 9999 is the only one for which the button that opens the message panel is
        // shown.
        int oldUserType = PlayerPrefs.GetInt("usertype");
        if (oldUserType == 9999)
        {
            QuanLyManager.instance.btnShowPanelSendMessage.SetActive(true);
        }
        else
        {
            QuanLyManager.instance.btnShowPanelSendMessage.SetActive(false);
        }
        // The handler runs only when the selection changes, so choosing the entry already selected
        // leaves typeMessge as it is.
        QuanLyManager.instance.myDropdown.onValueChanged.AddListener(delegate {
            myDropdownValueChangedHandler(QuanLyManager.instance.myDropdown);
        });
    }
    /// <summary>
    /// Status 0 shows the server's message text, and any other status shows a fixed failure alert.
    /// The panel stays open in both cases.
    /// </summary>
    public void admin_send_notification(Socket socket, Packet packet, params object[] args)
    {
        var node = JSON.Parse(packet.ToString());
        Utils.showLog(node[1].ToString());
        if(node[1]["status"].AsInt == 0)
        {
            ProfileUser.Instance.showAlertInfomationPanel((string)node[1]["message"]);
        }
        else
        {
            ProfileUser.Instance.showAlertInfomationPanel("Thất bại, thử lại");
        }
    }
    /// <summary>
    /// Removes every listener on the shared dropdown, including any that other components added.
    /// </summary>
    void OnDestroy() {
        // Remove listener
        QuanLyManager.instance.myDropdown.onValueChanged.RemoveAllListeners();
    }

    void myDropdownValueChangedHandler(Dropdown target) 
    {
        // Example: dropdown index 0 gives type 1, and index 2 gives type 3.
        typeMessge = target.value+1; 
    }

    /// <summary>
    /// Setting a different index raises onValueChanged, which updates typeMessge through the
    /// handler.
    /// </summary>
    public void SetDropdownIndex(int index) 
    {
        QuanLyManager.instance.myDropdown.value = index;
    }

    public void sendMessageToServer()
    {
        Debug.Log(typeMessge);
        // Sends only when both title and content are non-empty; otherwise nothing is sent and no
        // alert is shown. The fields are not cleared after sending.
        if(!inputContent.text.Equals(string.Empty) && !inputTitle.text.Equals(string.Empty)) 
		{
			Dictionary<string,object> content = new Dictionary<string,object>(){
                {"content", inputContent.text}, { "title", inputTitle.text },{"type",typeMessge == 0? 1: typeMessge}
            };
            Managers.Instance.ClientSendEventToServer("admin_send_notification",content);
		}
        
    }

    /// <summary>
    /// With typeMessge back at 0, the next message is sent as type 1 unless the dropdown changes.
    /// The dropdown's own selection is not reset.
    /// </summary>
    public void cancelSendMessage()
    {
        typeMessge = 0;
        inputTitle.text = string.Empty;
        inputContent.text = string.Empty;        
        panelSendNotification.SetActive(false);
    }

    public void showPanelSendMessage()
    {
        panelSendNotification.SetActive(true);
    }

     public void clickDayButton()
    {
        groupType = Constant.GROUP_TYPE_DAY;
        getData();
    }

    public void clickWeekButton()
    {
        groupType = Constant.GROUP_TYPE_WEEK;
        getData();
    }

    public void clickMonthButton()
    {
        groupType = Constant.GROUP_TYPE_MONTH;
        getData();
    }

    void getData()
    {
        dayButton.transform.Find("buttonSelect").gameObject.SetActive(groupType == Constant.GROUP_TYPE_DAY);
        weekButton.transform.Find("buttonSelect").gameObject.SetActive(groupType == Constant.GROUP_TYPE_WEEK);
        monthButton.transform.Find("buttonSelect").gameObject.SetActive(groupType == Constant.GROUP_TYPE_MONTH);


        dayButton.transform.Find("Text").gameObject.GetComponent<Text>().color = groupType == Constant.GROUP_TYPE_DAY ? new Color(255,255,0,255) : new Color(255,255,255,255);
        weekButton.transform.Find("Text").gameObject.GetComponent<Text>().color = groupType == Constant.GROUP_TYPE_WEEK ? new Color(255,255,0,255) : new Color(255,255,255,255);
        monthButton.transform.Find("Text").gameObject.GetComponent<Text>().color = groupType == Constant.GROUP_TYPE_MONTH ? new Color(255,255,0,255) : new Color(255,255,255,255);

        // The two replies may arrive in either order. Each one carries its own timeType, so the
        // handler fills the right column either way.
        getDataByTimeType(Constant.TIME_TYPE_CURRENT);
        getDataByTimeType(Constant.TIME_TYPE_LAST);
    }

    void getDataByTimeType(int timeType)
    {
        Dictionary<string, object> data = new Dictionary<string, object>()
        {
            {"groupType" , groupType},
            {"timeType" , timeType }
        };
        Managers.Instance.ClientSendEventToServer("admin_get_agency_info",data);
    }

    /// <summary>
    /// long.Parse throws if a stored diamond value is missing or not numeric, and the labels after
    /// it are then not set. User types other than 1, 2 and 9999 keep the previous account label.
    /// </summary>
    public void showData()
    {
        getData();
        userNameText.text = PlayerPrefs.GetString("username");
        nicknameText.text = PlayerPrefs.GetString("name");
        soDuText.text = Utils._toPrettyString(long.Parse(PlayerPrefs.GetString("diamond")));
        ketSatText.text = Utils._toPrettyString(long.Parse(PlayerPrefs.GetString("diamondSafe")));
        int oldUserType = PlayerPrefs.GetInt("usertype");
        if(oldUserType == 1)
        {
            loaiTaiKhoanText.text = "DL Cấp 1";
        }else if(oldUserType == 2)
        {
            loaiTaiKhoanText.text = "DL Cấp 2";
        }else if(oldUserType == 9999)
        {
            loaiTaiKhoanText.text = "Admin";
        }
    }

    /// <summary>
    /// A nonzero status leaves every field unchanged. The period labels come from the reply's
    /// groupType, so both replies of one getData call write the same labels.
    /// </summary>
    public void admin_get_agency_info(Socket socket, Packet packet, params object[] args)
    {
        var node = JSON.Parse(packet.ToString());
        if(node[1]["status"].AsInt == 0)
        {
            if(node[1]["timeType"].AsInt == Constant.TIME_TYPE_LAST)
            {
                tongMuaVaoPrevText.text = Utils._toPrettyString((node[1]["agencyInfo"]["muaVao"].AsLong));
                tongBanRaPrevText.text = Utils._toPrettyString((node[1]["agencyInfo"]["banRa"].AsLong));
                tongDongTienPrevText.text = Utils._toPrettyString((node[1]["agencyInfo"]["dongTien"].AsLong));
                hoaHongPrevText.text = Utils._toPrettyString((node[1]["agencyInfo"]["hoaHong"].AsLong));
            }else if(node[1]["timeType"].AsInt == Constant.TIME_TYPE_CURRENT)
            {
                tongMuaVaoCurrentText.text = Utils._toPrettyString((node[1]["agencyInfo"]["muaVao"].AsLong));
                tongBanRaCurrentText.text = Utils._toPrettyString((node[1]["agencyInfo"]["banRa"].AsLong));
                tongDongTienCurrentText.text = Utils._toPrettyString((node[1]["agencyInfo"]["dongTien"].AsLong));
                hoaHongCurrentText.text = Utils._toPrettyString((node[1]["agencyInfo"]["hoaHong"].AsLong));
            }

            if(node[1]["groupType"].AsInt == Constant.GROUP_TYPE_MONTH)
            {
                prevText.text = "Tháng trước";  
                currentText.text = "Tháng này"; 
            }else if(node[1]["groupType"].AsInt == Constant.GROUP_TYPE_WEEK)
            {
                prevText.text = "Tuần trước";  
                currentText.text = "Tuần này"; 
            }else if(node[1]["groupType"].AsInt == Constant.GROUP_TYPE_DAY)
            {
                prevText.text = "Hôm qua";  
                currentText.text = "Hôm nay"; 
            }
        }
    }
}
