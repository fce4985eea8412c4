/*
 * Lists agencies for the management screen and handles adding and deleting them over Socket.IO.
 * Requests go out through Managers.Instance as admin_get_list_agency, admin_add_agency or
 * admin_delete_agency events built from groupType, timeType, viewType and nickname. The replies
 * arrive in the matching handler methods registered in Start. getData resets the column sort
 * indicators and highlights the selected group and time buttons before asking for the list, while
 * filterDataThongKe cycles one column's sort direction and sends it with the request. A successful
 * add or delete reloads the list and closes its panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Events;
using SimpleJSON;

public class QuanLyDaiLyManager : MonoBehaviour {
    /// <summary>
    /// Set by the first Awake only; a later copy leaves it pointing at the first object.
    /// </summary>
    public static QuanLyDaiLyManager instance;
    public GameObject[] groupTypeButton;
    public GameObject[] timeTypeButton;
    public GameObject thongKeContent;
    public GameObject thongKeItem;
    public Button btnAddAgency;
    public GameObject panelAddAgency;
    public InputField inputNicknameAgency;
    public InputField inputOTPNicknameAgency;
    public InputField inputOTPXoaNicknameAgency;
    public Button btnCancelAddAgency;
    public Button btnConfirmAddAgency;
    public GameObject panelDeleteAgency;
    public InputField inputDeleteNicknameAgency;
    public Button btnCancelDeleteAgency;
    public Button btnConfirmDeleteAgency;
    public GameObject[] listTitleFilter;
    /// <summary>
    /// Sort direction of the active column: 0 after getData resets it, then 1 or -1 as
    /// filterDataThongKe toggles it.
    /// </summary>
    private int currentFilter;
    /// <summary>
    /// 1-based index of the column last sorted. filterDataThongKe compares it with the incoming id
    /// to decide whether to flip the direction or start over. getData does not reset it.
    /// </summary>
    private int currentType;
    public int groupType = Constant.GROUP_TYPE_MONTH;
    public int timeType = Constant.TIME_TYPE_CURRENT;
    /// <summary>
    /// Chooses which agency list is requested. showData sets it, every list, add and delete request
    /// sends it, and it also decides whether detail buttons appear on rows.
    /// </summary>
    private int viewType = Constant.VIEW_FOR_AGENCY_1;

    /// <summary>
    /// Agency whose sub-list is requested. showDS2 sets it and every list request sends it, so it
    /// stays in effect until showDS2 runs again.
    /// </summary>
    public string nickname { get; set; }

    void Awake ()
    {
        if (instance != null)
            return;

        instance = this;
    }

    void Start ()
    {
        // The handlers must be registered before any request goes out, and each one then runs for
        // every reply with that event name.
        Managers.Instance.ClientListenEventFromServer("admin_get_list_agency", new SocketIOCallback(admin_get_list_agency));
        Managers.Instance.ClientListenEventFromServer("admin_add_agency", new SocketIOCallback(admin_add_agency));
        Managers.Instance.ClientListenEventFromServer("admin_delete_agency", new SocketIOCallback(admin_delete_agency));
    }

    /// <summary>
    /// Rebuilds the list from a reply, where element 1 of the parsed packet holds the payload. The
    /// loading overlay is hidden and old rows are cleared before the status check, so a reply with
    /// a nonzero status leaves an empty list. Each agencyInfos entry becomes one row, with its
    /// amounts formatted by Utils._toPrettyString.
    /// </summary>
    public void admin_get_list_agency(Socket socket, Packet packet, params object[] args)
    {
        GameManager.instance.loadingData.SetActive(false);
        UIManager.instance._ClearContent(thongKeContent);
        int userType = PlayerPrefs.GetInt("usertype");
        var node = JSON.Parse(packet.ToString());
        if(node[1]["status"].AsInt == 0)
        {
            for(int i = 0; i < node[1]["agencyInfos"].Count; i++)
            {
                GameObject item = Instantiate(thongKeItem);
                item.transform.SetParent(thongKeContent.transform);
                item.transform.localScale = Vector3.one;
                // Copied into a local so that each row's click closure captures its own nickname
                // and not the shared loop counter.
                string agencyNickname = (string)node[1]["agencyInfos"][i]["nickname"];
                item.transform.Find("nicknameText").GetComponent<Text>().text = agencyNickname;
                item.transform.Find("muaText").GetComponent<Text>().text = Utils._toPrettyString(node[1]["agencyInfos"][i]["muaVao"].AsLong);
                item.transform.Find("banText").GetComponent<Text>().text = Utils._toPrettyString(node[1]["agencyInfos"][i]["banRa"].AsLong);
                item.transform.Find("dongTienText").GetComponent<Text>().text = Utils._toPrettyString(node[1]["agencyInfos"][i]["dongTien"].AsLong);
                item.transform.Find("hoaHongText").GetComponent<Text>().text = Utils._toPrettyString(node[1]["agencyInfos"][i]["hoaHong"].AsLong);
                item.transform.Find("soDuText").GetComponent<Text>().text = Utils._toPrettyString(node[1]["agencyInfos"][i]["diamond"].AsLong);
                item.transform.Find("ketSatText").GetComponent<Text>().text = Utils._toPrettyString(node[1]["agencyInfos"][i]["diamondSafe"].AsLong);
                // The detail button appears only for user type 9999 viewing the first-level list.
                // Its click passes this row's nickname to showDS2, which opens the second-level
                // tab.
                if(userType == 9999 && viewType == Constant.VIEW_FOR_AGENCY_1)
                {
                    item.transform.Find("btnDetail").gameObject.SetActive(true);
                    item.transform.Find("btnDetail").GetComponent<Button>().onClick.AddListener(() => {
                        showDS2(agencyNickname);
                    });
                }
                else
                {
                    item.transform.Find("btnDetail").gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// id is a 1-based index into listTitleFilter. Clicking the active column flips between child 0
    /// shown (currentFilter 1) and child 1 shown (-1), and clicking a different column starts at 1.
    /// Every other column hides both children. Example: clicking id 2 three times gives 1, then -1,
    /// then 1.
    /// </summary>
    public void filterDataThongKe(int id)
    {
        for(int i = 0; i < listTitleFilter.Length; i++)
        {
            if(id - 1 == i)
            {
                if(currentType == id)
                {
                    // 0 comes from getData's reset, so a column clicked again right after a reload
                    // starts at 1, like a new one.
                    if(currentFilter == 0 || currentFilter == -1)
                    {
                        listTitleFilter[i].transform.GetChild(0).gameObject.SetActive(true);
                        listTitleFilter[i].transform.GetChild(1).gameObject.SetActive(false);
                        currentFilter = 1;
                    }
                    else
                    {
                        listTitleFilter[i].transform.GetChild(0).gameObject.SetActive(false);
                        listTitleFilter[i].transform.GetChild(1).gameObject.SetActive(true);
                        currentFilter = -1;
                    }
                }
                else
                {
                    currentFilter = 1;
                    currentType = id;
                    listTitleFilter[i].transform.GetChild(0).gameObject.SetActive(true);
                    listTitleFilter[i].transform.GetChild(1).gameObject.SetActive(false);
                }
            }
            else
            {
                listTitleFilter[i].transform.GetChild(0).gameObject.SetActive(false);
                listTitleFilter[i].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        // Sends the column id and direction as sortGroup and sortType. An id outside the array
        // still sends a request, with every indicator hidden.
        getDataFilter(id, currentFilter);
    }

    /// <summary>
    /// The nickname must be stored before switching tabs, because showTab then calls showData, and
    /// getData sends this nickname with the second-level request.
    /// </summary>
    public void showDS2(string nickname)
    {
        this.nickname = nickname;
        QuanLyManager.instance.showTab(QuanLyManager.TAB_DAI_LY_CAP2);
    }

    public void showPanelAddAgency()
    {
        if(panelAddAgency != null && !panelAddAgency.activeSelf)
        {
            panelAddAgency.SetActive(true);
        }
    }

    /// <summary>
    /// Sends the add request only when both the nickname and code fields are non-empty; otherwise
    /// it shows an alert and sends nothing. The inputs are cleared only after a reply with status
    /// 0.
    /// </summary>
    public void confirmAddAgency()
    {
        string agencyNickname = inputNicknameAgency.text;
        if(!agencyNickname.Equals(string.Empty) && !inputOTPNicknameAgency.text.Equals(string.Empty))
        {
            Dictionary<string, object> data = new Dictionary<string, object>()
            {
                {"nickname", agencyNickname},
                {"viewType", viewType},
                {"code", inputOTPNicknameAgency.text}
            };
            Managers.Instance.ClientSendEventToServer("admin_add_agency", data);
        }
        else
        {
            ProfileUser.Instance.showAlertInfomationPanel("Thông tin chưa hợp lệ");
        }
    }

    /// <summary>
    /// On status 0 it clears the code field, reloads the list and closes the panel, which also
    /// clears the nickname field. Any other status leaves the panel and its fields as they are.
    /// </summary>
    public void admin_add_agency(Socket socket, Packet packet, params object[] args)
    {
        var node = JSON.Parse(packet.ToString());
        if(node[1]["status"].AsInt == 0)
        {
            inputOTPNicknameAgency.text = string.Empty;
            getData();
            cancelAddAgency();
        }
    }

    public void showPanelDeleteAgency()
    {
        if(panelDeleteAgency != null && !panelDeleteAgency.activeSelf)
        {
            panelDeleteAgency.SetActive(true);
        }
    }

    /// <summary>
    /// Same checks and payload shape as confirmAddAgency, read from the delete panel's fields.
    /// </summary>
    public void confirmDeleteAgency()
    {
        string agencyNickname = inputDeleteNicknameAgency.text;
        if(!agencyNickname.Equals(string.Empty) && !inputOTPXoaNicknameAgency.text.Equals(string.Empty))
        {
            Dictionary<string, object> data = new Dictionary<string, object>()
            {
                {"nickname", agencyNickname},
                {"viewType", viewType},
                {"code", inputOTPXoaNicknameAgency.text}
            };
            Managers.Instance.ClientSendEventToServer("admin_delete_agency", data);
        }
        else
        {
            ProfileUser.Instance.showAlertInfomationPanel("Thông tin chưa hợp lệ");
        }
    }

    /// <summary>
    /// On status 0 it reloads the list, closes the delete panel (clearing its nickname) and clears
    /// its code field. Any other status changes nothing.
    /// </summary>
    public void admin_delete_agency(Socket socket, Packet packet, params object[] args)
    {
        var node = JSON.Parse(packet.ToString());
        if(node[1]["status"].AsInt == 0)
        {
            getData();
            cancelDeleteAgency();
            inputOTPXoaNicknameAgency.text = string.Empty;
        }
    }

    public void cancelDeleteAgency()
    {
        panelDeleteAgency.SetActive(false);
        inputDeleteNicknameAgency.text = string.Empty;
    }

    public void cancelAddAgency()
    {
        panelAddAgency.SetActive(false);
        inputNicknameAgency.text = string.Empty;
    }

    /// <summary>
    /// This and the next two setters each store one request parameter and reload at once through
    /// getData.
    /// </summary>
    public void changeGroupType(int type)
    {
        groupType = type;
        getData();
    }

    public void changeTimeType(int type)
    {
        timeType = type;
        getData();
    }

    public void showData(int type)
    {
        viewType = type;
        getData();
    }

    /// <summary>
    /// Same request as getData plus sortGroup and sortType. It leaves the button highlights and
    /// sort indicators as filterDataThongKe set them.
    /// </summary>
    void getDataFilter(int type, int sort)
    {
        UIManager.instance._ClearContent(thongKeContent);
        GameManager.instance.loadingData.SetActive(true);
        Dictionary<string, object> data = new Dictionary<string, object>()
        {
            {"groupType", groupType},
            {"timeType", timeType},
            {"viewType", viewType},
            {"nickname", nickname},
            {"sortGroup", type},
            {"sortType", sort}
        };
        Managers.Instance.ClientSendEventToServer("admin_get_list_agency", data);
    }

    /// <summary>
    /// Resets currentFilter to 0 and hides every column indicator, so a reload is always unsorted.
    /// It then clears the rows and shows the loading overlay, which admin_get_list_agency hides
    /// when the reply arrives.
    /// </summary>
    void getData()
    {
        currentFilter = 0;
        for(int i = 0; i < listTitleFilter.Length; i++)
        {
            listTitleFilter[i].transform.GetChild(0).gameObject.SetActive(false);
            listTitleFilter[i].transform.GetChild(1).gameObject.SetActive(false);
        }
        UIManager.instance._ClearContent(thongKeContent);
        GameManager.instance.loadingData.SetActive(true);

        for(int i = 0; i < groupTypeButton.Length; i++)
        {
            // groupTypeButton index i maps to groupType i + 1, so element 0 is highlighted when
            // groupType is 1.
            groupTypeButton[i].transform.Find("buttonSelect").gameObject.SetActive(groupType == i + 1);
            groupTypeButton[i].transform.Find("Text").gameObject.GetComponent<Text>().color = groupType == i + 1 ? new Color(255,255,0,255) : new Color(255,255,255,255);
        }

        for(int i = 0; i < timeTypeButton.Length; i++)
        {
            // timeTypeButton index i maps to timeType i - 1, so element 0 matches -1 and element 1
            // matches 0.
            timeTypeButton[i].transform.Find("buttonSelect").gameObject.SetActive(timeType == i - 1);
            timeTypeButton[i].transform.Find("Text").gameObject.GetComponent<Text>().color = timeType == i - 1 ? new Color(255,255,0,255) : new Color(255,255,255,255);
        }

        // Relabels the first two time buttons to suit the grouping. Any other groupType keeps
        // whatever labels were there before.
        if(groupType == Constant.GROUP_TYPE_DAY)
        {
            timeTypeButton[0].transform.GetChild(1).GetComponent<Text>().text = "Hôm qua";
            timeTypeButton[1].transform.GetChild(1).GetComponent<Text>().text = "Hôm nay";
        }else if(groupType == Constant.GROUP_TYPE_WEEK)
        {
            timeTypeButton[0].transform.GetChild(1).GetComponent<Text>().text = "Tuần trước";
            timeTypeButton[1].transform.GetChild(1).GetComponent<Text>().text = "Tuần này";
        }else if(groupType == Constant.GROUP_TYPE_MONTH)
        {
            timeTypeButton[0].transform.GetChild(1).GetComponent<Text>().text = "Tháng trước";
            timeTypeButton[1].transform.GetChild(1).GetComponent<Text>().text = "Tháng này";
        }

        Dictionary<string, object> data = new Dictionary<string, object>()
        {
            {"groupType", groupType},
            {"timeType", timeType},
            {"viewType", viewType},
            {"nickname", nickname}
        };
        Managers.Instance.ClientSendEventToServer("admin_get_list_agency", data);
    }

    /// <summary>
    /// Sends an empty payload. This class registers no handler for the reply.
    /// </summary>
    public void getPresentLogAdmin()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        Managers.Instance.ClientSendEventToServer("admin_get_present_log", data);
    }
}
