/*
 * Drives the signed-in player's account screens: profile and security tabs, phone verification and
 * removal, password change, diamond transfers with an OTP step, the safe (deposit and withdrawal),
 * paged money and transfer histories, the agency lists, admin lookup of another nickname and the
 * VIP point display. Button handlers build a Dictionary payload and send a named socket event
 * through Managers.Instance. Start registers the reply handlers, and each one parses the packet
 * with SimpleJSON, reads status and message from element 1, then updates panels and PlayerPrefs.
 * PlayerPrefs is the shared store: setInfo and the handlers write the name, diamond, diamondSafe,
 * phone, usertype and auth keys that the screens read back, so those numeric keys must parse
 * before the money screens open. Fields such as typeUserCurrent, nicknameShow,
 * currentTypeUserTransfer and the two page counters carry state from a button press to the reply
 * that follows it.
 */
using System.Collections;
using System.Collections.Generic;
using BestHTTP.SocketIO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the cached account values together with references to every account panel. Its public
/// methods are wired to UI buttons, its private handlers are registered in Start as socket replies,
/// and other code reaches it through the static Instance.
/// </summary>
public class ProfileUser : MonoBehaviour
{
    //users
    public static ProfileUser Instance = new ProfileUser();
    /// <summary>
    /// Cached account values, set only by setInfo, which also writes each one to PlayerPrefs; most
    /// screens in this class read the PlayerPrefs copy rather than these fields.
    /// </summary>
    public string name;
    public string uid;
    public string token;
    public long gold;
    public long diamond;
    public int userType;
    public int auth;

    public Text txtUserType;

    public GameObject imgRankUser;

    public GameObject panelConfirmLogout, panelAlertLogout;

    public Text txtAlertLogout;

    #region ProfileTab
    // Tab Profile

    [Header("ProfileTab")]
    public GameObject panelTabProfile;
    /// <summary>
    /// Profile tab pages and their buttons are paired by index: btnShowTabProfile activates the
    /// page at the chosen index and hides the rest, so both arrays must list the tabs in the same
    /// order.
    /// </summary>
    public GameObject[] listPanelProfileTab;
    public GameObject[] btnPanelProfileTab;
    /// <summary>
    /// Security sub-tab buttons and pages, also paired by index, switched by
    /// btnShowTabBaoMatProfile.
    /// </summary>
    public GameObject[] btnTabBaoMatProfile;
    public GameObject[] listTabBaoMatProfile;

    [Header("InfoProfileTab")]
    public Text txtAccountNameInfoTab, txtNickNameInfoTab, txtPhoneNumberInfoTab, txtMoneyInfoTab;
    public GameObject btnXacThuc;

    [Header("HistoryMoneyTab")]
    public GameObject panelHistoryMoneyTab;
    public List<GameObject> lstHistoryAll;

    public GameObject detailHistoryTranfer;
    #endregion

    #region NapTab
    //Tab Nap
    [Header("NapTab")]
    public GameObject panelDaiLy;
    #endregion

    #region InfoUser
    [Header("InfoUser")]
    public GameObject panelInfoUser;
    public Text txtGold, txtNameUser, txtDiamond, txtDiamondSafe, txtNickname;

    #region XacThucTK
    [Header("XacThucTK")]
    public Text txtPhoneNumber;
    public Text txtPhoneNumberSe;
    public InputField txtNhapSoDTXacThuc;

    public GameObject panelXacThuc;
    public GameObject panelNhapCodeXacThuc;

    public InputField txtNhapCodeXacThuc;
    public Text txtStatus;
    public GameObject btnRemoveSDT;
    public GameObject panelRemoveSDT;
    public InputField inputOTPRemoveSDT;
    public GameObject panelTotal;
    public GameObject panelStepOne;
    public GameObject panelSetpTwo;
    public Button btnGetOTP, btnConfirmOTP, btnCancelOTP;
    #endregion
    #endregion

    #region KET SAT
    [Header("KET SAT")]
    public GameObject panelRutBonKetSat;
    /// <summary>
    /// Safe tab buttons and pages, paired by index for changeTabKetSat.
    /// </summary>
    public GameObject[] listBtnTabKetSat;
    public GameObject[] listPanelTabKetSat;
    public InputField guiBonText;
    public GameObject panelGuiBonKetSat;
    public GameObject getOtpButton;
    public InputField rutBonText;
    public InputField rutBonOtpText;
    public Text rutBonKetText;
    public Text guiBonKetText;
    public Button xemLichSuChuyenTienButton;
    public Button detailsButton;
    public Text txtKetSat, txtCurrentMoneyKetSat;
    #endregion
    #region TransferTab

    [Header("TransferTab")]
    public GameObject panelTransfer;
    /// <summary>
    /// Transfer tab pages and buttons, paired by index; btnShowTransferTab loads extra content for
    /// tabs 0, 1 and 4.
    /// </summary>
    public GameObject[] listPanelTransferTab;
    public GameObject[] btnPanelTransferTab;
    public GameObject danhSachDaiLyPanel, danhSachDaiLyItem, danhSachDaiLyContent;
    public GameObject[] btnContentTransferTab;
    public GameObject[] listPanelContentTransferTab;

    public GameObject panelDaiLyDeXuat, itemPanelDaiLyDeXuat;

    public GameObject panelStepTwoConfirmTransfer;
    /// <summary>
    /// Current page of the transfer log and of the money change history, both starting at 1. The
    /// prev buttons stop at 1, and btnShowTabProfile resets each counter to 1 whenever a tab other
    /// than its own is opened.
    /// </summary>
    public int pageMoneyTransferLog = 1;
    public int pageMoneyChangeHistory = 1;
    public int typeShowChangeHistory = 1;
    /// <summary>
    /// Set to 1 when the recipient is picked from an agency list by transferDiamondToOrtherTab or
    /// transferDiamondCurrentTab, and back to 0 when the send form is reset; while it is 1, Update
    /// previews the full amount without the 98/100 cut.
    /// </summary>
    public int currentTypeUserTransfer = 0;


    public GameObject contentMoneyChangeHistory, itemMoneyChangeHistory, txtNodataChangeHistory, txtNodataTransferLogs;

    /// <summary>
    /// Nicknames gathered from agency list replies; Update checks the typed recipient against this
    /// list to decide whether the cut applies to the preview, and isDaiLy keeps the result of the
    /// last check.
    /// </summary>
    private List<string> listDaiLy = new List<string>();
    private bool isDaiLy = false;

    #endregion

    [Header("Changepassword")]
    public GameObject panelChangepassword;
    public GameObject panelTabInfoUser;
    public GameObject panelTabMail;
    public GameObject panelTabHistoryGame;
    public InputField txtMKcu, txtMKmoi, txtMKmoi_again;
    public Text txtLogChangePassword;

    public GameObject panelTxtPhoneInfoTab;
    public GameObject panelActionTransferLog;
    public GameObject panelActionHistoryMoneyUser;
    public InputField txtPasswordResetPass, txtPhoneResetPhone;

    public GameObject panelShowResetPassForAdmin, panelShowResetPhoneForAdmin;
    public GameObject btnResetPassAdmin, btnResetPhoneAdmin;

    [Header("Chuyen Tien")]
    public GameObject panelChuyenTien;
    public InputField tenNguoiNhan, soGoldChuyen, soDiamondChuyen;
    public Text txtMoneyUser, txtLogChuyenTien;
    public InputField codeChuyenTienText, noiDungChuyenTienText, tyLeText;
    public Text quyDoiText;
    public InputField vndText;
    public Button getOtpChuyenTienButton;

    public GameObject panelInformationTransferLog;
    public Text txtInformationTransferLog;

    public GameObject vndPanel, bonPanel, tylePanel;

    public GameObject moneyChangeLogPanel, moneyChangeLogItem, moneyChangeLogContent;
    public int typeUserTransferLog;
    /// <summary>
    /// 2 while viewing another account's history (set before tabs 3 or 4 are opened for
    /// nicknameShow), 1 after hideTranferTab or after the lookup panel closes, and 0 before either;
    /// history calls pass nicknameShow only in mode 2.
    /// </summary>
    public int typeUserCurrent;

    public GameObject btnLichSuChuyen, btnLichSuNhan;

    /// <summary>
    /// Phone number captured from the input box when the server accepts register_phone; step two
    /// and the success handler use it instead of rereading the box.
    /// </summary>
    private string soDT;

    #region CHI TIET NICKNAME
    [Header("Chi Tiet Nickname")]
    public GameObject chitTietNicknamePanel;

    public Text nicknameText, userNameText, diamondText, silverText, diamondSafeText, userTypeText, userStateText, phoneText;
    public Button showKhoaTaiKhoanDilogButton, showMoKhoaTaiKhoanDiglogButton, khoaTaiKhoanButton, moKhoaTaiKhoanButton;
    public GameObject khoaTaiKhoanDialog;
    public Text khoaTaiKhoanDialogText;
    /// <summary>
    /// Lock state of the looked-up account from get_details_nickname: 0 shows the lock buttons, any
    /// other value shows the unlock buttons.
    /// </summary>
    private int state = 0;
    /// <summary>
    /// nicknameShow is the account targeted by the lookup, admin reset, lock and history actions;
    /// it is set when a lookup is sent and overwritten by the nickname in the details reply.
    /// </summary>
    public string nicknameShow, userIdShow;

    #region VIP_POINT
    public Slider sliderVipPoint;

    public GameObject panelConfirmDoiThuong;
    public Text txtCurrentMaxVip;

    public GameObject imgRankCurrent, imgRankNext;
    public GameObject imgRankCurrentText;
    public Text txtPointBonus;
    public Text txtSuBonus;
    /// <summary>
    /// listImgRank and listTxtImgRank are indexed by vipLevel in vip_update_point. listImgRank is
    /// also read at vipLevel + 1 for levels below 4, so levels 0 to 4 need five sprites in it.
    /// </summary>
    public Sprite[] listImgRank;
    public Sprite[] listImgUserRank;
    public Sprite[] listTxtImgRank;
    public Text txtContentConfirm;

    public GameObject panelInfoVP;

    public float CurrentVipPoint { get; set; }

    public float MaxVipPoint { get; set; }

    #endregion

    #endregion
    #region Awake

    private void Awake()
    {
        if (Instance != null) return;
        Instance = this;
    }
    #endregion



    #region Start
    void Start()
    {

        // Each name here is the same string the matching send method passes to
        // ClientSendEventToServer, so renaming one side breaks the pairing; admin_reset_password
        // and admin_reset_phone both route to ADMIN_RESET.
        Managers.Instance.ClientListenEventFromServer("change_password", OnChangePassword);
        Managers.Instance.ClientListenEventFromServer("transfer_money", TRANSFER_MONEY);
        Managers.Instance.ClientListenEventFromServer("enter_code_transfer_money", ENTER_CODE_TRANSFER_MONEY);
        Managers.Instance.ClientListenEventFromServer("register_phone", OnRegisterPhone);
        Managers.Instance.ClientListenEventFromServer("enter_code_register_phone", OnEnterCodeRegisterPhone);
        Managers.Instance.ClientListenEventFromServer("add_diamond_safe", ADD_DIAMOND_SAFE);
        Managers.Instance.ClientListenEventFromServer("get_otp_diamond_safe", GET_OTP_DIAMOND_SAFE);
        Managers.Instance.ClientListenEventFromServer("get_diamond_safe", GET_DIAMOND_SAFE);
        Managers.Instance.ClientListenEventFromServer("get_money_transfer_log", GET_MONEY_TRANSFER_LOG);
        Managers.Instance.ClientListenEventFromServer("get_details_nickname", get_details_nickname);
        Managers.Instance.ClientListenEventFromServer("change_user_state", change_user_state);
        Managers.Instance.ClientListenEventFromServer("user_get_agency1_list", user_get_agency1_list);
        Managers.Instance.ClientListenEventFromServer("get_money_change_history", GET_MONEY_CHANGE_HISTORY);
        Managers.Instance.ClientListenEventFromServer("logout", OnLogOut);
        Managers.Instance.ClientListenEventFromServer("get_otp", GET_OTP);
        Managers.Instance.ClientListenEventFromServer("delete_phone", REMOVE_PHONE);
        Managers.Instance.ClientListenEventFromServer("admin_reset_password", ADMIN_RESET);
        Managers.Instance.ClientListenEventFromServer("admin_reset_phone", ADMIN_RESET);


        // VIP POINT

        Managers.Instance.ClientListenEventFromServer("vip_update_point", vip_update_point);

        Managers.Instance.ClientListenEventFromServer("vip_level_up", vip_level_up);

        // Initial scale for the VIP bar; CalculateVipPoint takes its own max argument, so later
        // updates use the nextVipPoint from the server instead of this value.
        MaxVipPoint = 100;

        // Disabling the Slider component stops the player from dragging it while code can still
        // set its value.
        sliderVipPoint.enabled = false;
    }
    #endregion

    /// <summary>
    /// Chooses the transfer layout by the cached usertype: 1, 2 and 9999 get the VND panel, the
    /// rate field and the history and details buttons, and every other type gets the Bon panel
    /// without those buttons. Update branches its fee preview on the same three values.
    /// </summary>
    public void _UpdateData()
    {
        if (txtNickname != null)
        {
            txtNickname.text = PlayerPrefs.GetString("name");
        }

        if (PlayerPrefs.GetInt("usertype") == 1 || PlayerPrefs.GetInt("usertype") == 2 || PlayerPrefs.GetInt("usertype") == 9999)
        {
            vndPanel.SetActive(true);
            bonPanel.SetActive(false);
            tyLeText.gameObject.SetActive(true);

            xemLichSuChuyenTienButton.gameObject.SetActive(true);
            detailsButton.gameObject.SetActive(true);
        }
        else
        {
            vndPanel.SetActive(false);
            bonPanel.SetActive(true);
            tyLeText.gameObject.SetActive(false);

            xemLichSuChuyenTienButton.gameObject.SetActive(false);
            detailsButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Stores the login result both in fields and in PlayerPrefs. Gold and diamond are written as
    /// decimal strings, which showPanelTabProfile, btnShowTransferTab and the safe panels later
    /// read back with long.Parse, so this must run before those screens open.
    /// </summary>
    public void setInfo(string _name, string _uid, string _token, long _gold, long _diamond, int _userType, int _auth)
    {
        name = _name;
        uid = _uid;
        token = _token;
        gold = _gold;
        diamond = _diamond;
        userType = _userType;
        auth = _auth;

        PlayerPrefs.SetString("gold", _gold + "");
        PlayerPrefs.SetString("uid", _uid);
        PlayerPrefs.SetString("diamond", _diamond + "");
        PlayerPrefs.SetString("name", _name);
        PlayerPrefs.SetString("token", _token);
        PlayerPrefs.SetInt("usertype", _userType);
        PlayerPrefs.SetInt("auth", auth);
    }

    #region Update
    /// <summary>
    /// Recomputes the transfer preview every frame from the input fields, so it follows typing
    /// without any change events. A parse failure, such as an empty amount or rate, or a zero rate
    /// raising DivideByZeroException in the long division, lands in the catch and shows 0.
    /// </summary>
    void Update()
    {
        if (txtNickname != null)
        {
            if (txtNickname.text != string.Empty || txtNickname.text != " ")
            {
                txtNickname.text = PlayerPrefs.GetString("name");
            }
        }


        try
        {
            // For usertype 1 and 9999 the diamond amount is derived from VND and rate: with VND
            // 50000 and rate 80, 100 × 50000 / 80 = 62500 is written into soDiamondChuyen and
            // shown unchanged as the preview; integer division truncates.
            if (PlayerPrefs.GetInt("usertype") == 1 || PlayerPrefs.GetInt("usertype") == 9999)
            {
                soDiamondChuyen.text = ((100 * long.Parse(vndText.text) / long.Parse(tyLeText.text))).ToString() + "";
                quyDoiText.text = GameManager.instance._toPrettyString(long.Parse((100 * long.Parse(vndText.text) / long.Parse(tyLeText.text)).ToString()));
            }
            else if (PlayerPrefs.GetInt("usertype") == 2)
            {

                // Usertype 2 writes the same diamond amount but previews 98 per rate unit instead
                // of 100: with the same inputs 98 × 50000 / 80 = 61250 is shown against the 62500
                // that is sent.
                soDiamondChuyen.text = ((100 * long.Parse(vndText.text) / long.Parse(tyLeText.text))).ToString() + "";
                quyDoiText.text = GameManager.instance._toPrettyString(long.Parse((98 * long.Parse(vndText.text) / long.Parse(tyLeText.text)).ToString()));
            }
            else if (currentTypeUserTransfer == 1)
            {
                // A recipient chosen from an agency list previews the full typed amount with no
                // cut.
                quyDoiText.text = GameManager.instance._toPrettyString(long.Parse(soDiamondChuyen.text));
            }
            else
            {
                // Everyone else gets the agency test: a typed recipient found in listDaiLy
                // previews the full amount, any other previews 98/100, so 1000 shows as 980. With
                // an empty listDaiLy the loop does not run and isDaiLy keeps its previous value.
                for (int i = 0; i < listDaiLy.Count; i++)
                {
                    if (listDaiLy[i].Equals(tenNguoiNhan.text))
                    {
                        isDaiLy = true;
                        break;
                    }
                    else
                    {
                        isDaiLy = false;
                    }
                }

                if (!isDaiLy)
                {
                    quyDoiText.text = GameManager.instance._toPrettyString(long.Parse(soDiamondChuyen.text) * 98 / 100);

                }
                else
                {
                    quyDoiText.text = GameManager.instance._toPrettyString(long.Parse(soDiamondChuyen.text));
                }
            }
        }
        catch (System.Exception e)
        {
            quyDoiText.text = "0";
        }

    }
    #endregion

    public void showPanelRemoveSDT()
    {
        panelRemoveSDT.SetActive(true);
    }

    public void cancellRemoveSDT()
    {
        panelRemoveSDT.SetActive(false);
    }

    /// <summary>
    /// The otpType number tells the server which action the OTP is for; the four senders here use
    /// 5, 6, 7 and 8, and every reply comes back to GET_OTP.
    /// </summary>
    public void getOTPRemovePhone()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("otpType", 5);
        Managers.Instance.ClientSendEventToServer("get_otp", data);
    }

    public void getOTPAddDaiLy()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("otpType", 6);
        Managers.Instance.ClientSendEventToServer("get_otp", data);
    }
    public void getOTPXoaDaiLy()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("otpType", 7);
        Managers.Instance.ClientSendEventToServer("get_otp", data);
    }

    public void getOTPCreateGiftCode()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("otpType", 8);
        Managers.Instance.ClientSendEventToServer("get_otp", data);
    }

    /// <summary>
    /// Shared reply for every get_otp request: status 0 shows a fixed notice that the code was
    /// sent, any other status shows the server's message.
    /// </summary>
    public void GET_OTP(Socket socket, Packet packet, params object[] args)
    {
        var dataPacket = SimpleJSON.JSON.Parse(packet.ToString());
        Debug.Log(dataPacket[1]);
        if (dataPacket == null)
        {
            return;
        }

        int status = dataPacket[1]["status"].AsInt;

        if (status == 0)
        {
            showAlertInfomationPanel("Một mã OTP đã gửi về số điện thoại của bạn");
        }
        else
        {
            showAlertInfomationPanel(dataPacket[1]["message"]);
        }
    }

    #region XACTHUCSDT

    /// <summary>
    /// Second step of removing the phone: the OTP requested by getOTPRemovePhone is sent as code
    /// with delete_phone; an empty box alerts without sending.
    /// </summary>
    public void removePhone()
    {
        Debug.Log(inputOTPRemoveSDT.text);
        if (!inputOTPRemoveSDT.text.Equals(string.Empty))
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("code", inputOTPRemoveSDT.text);
            Managers.Instance.ClientSendEventToServer("delete_phone", data);
        }
        else
        {
            showAlertInfomationPanel("OTP không hợp lệ");
        }
    }
    /// <summary>
    /// On success returns the UI and PlayerPrefs to the unverified state: auth becomes 0, phone
    /// becomes empty, the verify button and the verification form come back and the remove button
    /// hides, matching what showPanelTabProfile draws for an empty phone.
    /// </summary>
    public void REMOVE_PHONE(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();
        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);
        Debug.Log(dataPacket[1]);
        if (dataPacket == null)
        {
            return;
        }

        int status = dataPacket[1]["status"].AsInt;
        if (status == 0)
        {
            showAlertInfomationPanel("Xóa số điện thoại thành công");     
            if (panelRemoveSDT != null)
            {
                panelRemoveSDT.SetActive(false);
            }
            panelSetpTwo.SetActive(false);
            PlayerPrefs.SetInt("auth", 0);
            panelTotal.SetActive(true);
            PlayerPrefs.SetString("phone", string.Empty);
            txtPhoneNumberSe.text = string.Empty;
            btnXacThuc.SetActive(true);
            txtPhoneNumberInfoTab.text = string.Empty;
            txtStatus.text = string.Empty;
            btnRemoveSDT.SetActive(false);
            panelTxtPhoneInfoTab.SetActive(false);

        }
        else
        {
            showAlertInfomationPanel(dataPacket[1]["message"]);
        }
    }

    public void btnBack()
    {
        panelInfoUser.SetActive(false);
        if (panelChuyenTien.activeSelf)
        {
            panelChuyenTien.SetActive(false);
        }
    }

    public void btnBackChangePass()
    {
        panelChangepassword.SetActive(false);

    }

    /// <summary>
    /// Handles the replies to both admin_reset_password and admin_reset_phone, so it hides the
    /// phone reset panel and clears the phone box whichever request it answers, then logs the
    /// server message.
    /// </summary>
    private void ADMIN_RESET(Socket socket, Packet packet, params object[] args)
    {

        panelShowResetPhoneForAdmin.SetActive(false);
        var dataPacket = SimpleJSON.JSON.Parse(packet.ToString());

        if (dataPacket == null)
        {
            return;
        }
        Utils.showLog(dataPacket[1]["message"]);
        txtPhoneResetPhone.text = string.Empty;
    }

    /// <summary>
    /// Fills one page of money change rows. An empty list hides the pager and shows the no-data
    /// text; otherwise the reply and current page go to logicHideShowBtnNextBack for the pager, and
    /// each entry becomes a row with time, service, changeMoney and surplusMoney. Rows are not
    /// cleared here; getMoneyChangeHistory clears the content before it sends the request.
    /// </summary>
    private void GET_MONEY_CHANGE_HISTORY(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();
        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);

        Utils.showLog(dataPacket[1].ToString());

        if (dataPacket == null)
        {
            return;
        }

        if (panelHistoryMoneyTab == null)
        {
            return;
        }

        // Fixed child path into the tab's scroll content; getMoneyChangeHistory clears the object
        // at the same path, so both must change together if the prefab hierarchy changes.
        GameObject contentAll = panelHistoryMoneyTab.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject;

        if (contentAll == null)
        {
            return;
        }

        if (dataPacket[1]["moneyChangeHistories"].Count == 0)
        {
            txtNodataChangeHistory.SetActive(true);
            panelActionHistoryMoneyUser.SetActive(false);
            return;
        }

        txtNodataChangeHistory.SetActive(false);
        panelActionHistoryMoneyUser.SetActive(true);

        GameManager.instance.logicHideShowBtnNextBack(dataPacket[1], panelActionHistoryMoneyUser, pageMoneyChangeHistory);

        for (int j = 0; j < 1; j++)
        {
            for (int i = 0; i < dataPacket[1]["moneyChangeHistories"].Count; i++)
            {
                GameObject obj = Instantiate(itemMoneyChangeHistory);
                obj.transform.SetParent(contentMoneyChangeHistory.transform);
                obj.transform.localScale = Vector3.one;

                // Odd rows get the darker blue and even rows the lighter one, striping the list;
                // the agency and transfer log lists use the same pair of colors.
                if ((i % 2) != 0)
                {
                    obj.GetComponent<Image>().color = new Color32(3, 23, 43, 255);
                }
                else
                {
                    obj.GetComponent<Image>().color = new Color32(4, 31, 57, 255);
                }

                obj.transform.Find("time").GetComponent<Text>().text = dataPacket[1]["moneyChangeHistories"][i]["time"];
                obj.transform.Find("game").GetComponent<Text>().text = dataPacket[1]["moneyChangeHistories"][i]["service"];
                obj.transform.Find("money").GetComponent<Text>().text = GameManager.instance._toPrettyString(dataPacket[1]["moneyChangeHistories"][i]["changeMoney"].AsLong);
                obj.transform.Find("sodu").GetComponent<Text>().text = GameManager.instance._toPrettyString(dataPacket[1]["moneyChangeHistories"][i]["surplusMoney"].AsLong);
            }
        }
    }
    #endregion

    #region InfoUser
    /// <summary>
    /// Fills the info panel straight from the PlayerPrefs strings written by setInfo, with no
    /// number formatting.
    /// </summary>
    public void btnShowInfo()
    {
        if (!panelInfoUser.activeSelf)
        {
            panelInfoUser.SetActive(true);
        }

        if (txtNameUser.text != null)
        {
            txtNameUser.text = PlayerPrefs.GetString("name");
        }

        if (txtGold != null)
        {
            txtGold.text = PlayerPrefs.GetString("gold");
        }

        if (txtDiamond != null)

        {
            txtDiamond.text = PlayerPrefs.GetString("diamond");
        }
    }
    #endregion



    /// <summary>
    /// Small pop on open: after 0.1 s the panel grows to 0.71 scale, and after another 0.1 s it
    /// settles at 0.7.
    /// </summary>
    IEnumerator animationShowConfirmLogout()
    {
        yield return new WaitForSeconds(0.1f);
        panelConfirmLogout.transform.localScale = new Vector3(0.71f, 0.71f, 0);
        yield return new WaitForSeconds(0.1f);
        panelConfirmLogout.transform.localScale = new Vector3(0.7f, 0.7f, 0);
    }

    public void confirmLogout()
    {
        panelConfirmLogout.SetActive(true);
        StartCoroutine(animationShowConfirmLogout());
    }
    public void cancelConfirmLogout()
    {
        panelConfirmLogout.SetActive(false);
    }
    #region Logout
    /// <summary>
    /// Local logout: LogInStatus 0 makes showPanelTabProfile and showTransferTab refuse to open,
    /// the server gets a logout event with no payload, the account and game panels hide and the
    /// login panel returns with the saved username. Other cached PlayerPrefs values are left in
    /// place.
    /// </summary>
    public void btnLogOut()
    {
        PlayerPrefs.SetInt("LogInStatus", 0);
        LogIn.instance.isLogin = false;

        DoProgress.instance.closePanelInfomation();
        Managers.Instance.ClientSendNoEvent("logout");

        panelConfirmLogout.SetActive(false);
        panelAlertLogout.SetActive(false);

        GameManager.instance.allGamePlayParent.SetActive(false);

        panelTransfer.SetActive(false);
        panelTabProfile.SetActive(false);
        LogIn.instance.panelNotLogin.SetActive(true);
        LogIn.instance.panelUserLogin.SetActive(false);
        LogIn.instance.txtTenDN.text = PlayerPrefs.GetString("username");


        for (int i = 0; i < GameManager.instance.allGamePlay.Length; i++)
        {
            GameManager.instance.allGamePlay[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reply to logout: shows the server's message in the logout alert and hides the gameplay
    /// parent and one slot panel; it does not reset LogInStatus itself.
    /// </summary>
    private void OnLogOut(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);
        txtAlertLogout.text = dataPacket[1]["message"];
        panelAlertLogout.SetActive(true);
        GameManager.instance.allGamePlayParent.SetActive(false);
        UIManager.instance.panel_DieuThuyen3x5.SetActive(false);
    }
    #endregion

    #region ShowTabProfile
    /// <summary>
    /// Entry point for the profile window: it refuses when GameManager._isShowGold returns false or
    /// LogInStatus is 0, otherwise selects tab indelPanel, which may start a history request, and
    /// fills the account fields from PlayerPrefs. The diamond pref must parse as a long, or the
    /// call throws after the panel is already active.
    /// </summary>
    public void showPanelTabProfile(int indelPanel)
    {
        if (!GameManager._isShowGold())
        {
            return;
        }

        if (PlayerPrefs.GetInt("LogInStatus") == 0)
        {
            showAlertInfomationPanel("Bạn chưa đăng nhập");
            return;
        }

        panelTabProfile.SetActive(true);

        btnShowTabProfile(indelPanel);

        // A stored non-empty phone counts as verified: the verify button hides and the phone row
        // shows.
        if (PlayerPrefs.GetString("phone") != null && !PlayerPrefs.GetString("phone").Equals(string.Empty))
        {
            txtPhoneNumberInfoTab.text = PlayerPrefs.GetString("phone");
            btnXacThuc.SetActive(false);
            panelTxtPhoneInfoTab.SetActive(true);
        }
        else
        {
            txtPhoneNumberInfoTab.text = string.Empty;
            btnXacThuc.SetActive(true);
            panelTxtPhoneInfoTab.SetActive(false);
        }

        txtAccountNameInfoTab.text = PlayerPrefs.GetString("username");
        txtNickNameInfoTab.text = PlayerPrefs.GetString("name");
        txtPhoneNumberInfoTab.text = PlayerPrefs.GetString("phone");
        txtPhoneNumberSe.text = PlayerPrefs.GetString("phone");
        txtMoneyInfoTab.text = GameManager.instance._toPrettyString(long.Parse(PlayerPrefs.GetString("diamond")));
        // This method only ever hides panelTotal, the verification form; REMOVE_PHONE is what
        // shows it again.
        if (PlayerPrefs.GetString("phone") != null && !PlayerPrefs.GetString("phone").Equals(string.Empty))
        {
            panelTotal.SetActive(false);
            txtStatus.text = "Tài khoản của bạn đã được xác thực số điện thoại";
        }
        else
        {
            txtStatus.text = string.Empty;
        }
    }

    /// <summary>
    /// Selects a profile tab by index: the chosen button plays the press animation and hides its
    /// child 0 overlay, the others show theirs, and only the matching page stays active. Tabs 0, 1,
    /// 3 and 4 then load their content; opening any tab other than 3 or 4 resets that history's
    /// page counter to 1, so returning to a history starts on page 1.
    /// </summary>
    public void btnShowTabProfile(int index)
    {
        for (int i = 0; i < btnPanelProfileTab.Length; i++)
        {
            if (index == i)
            {
                StartCoroutine(animationClickButtonPanelTab(btnPanelProfileTab[i]));
                btnPanelProfileTab[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                btnPanelProfileTab[i].transform.GetChild(0).gameObject.SetActive(true);     
            }
        }

        for (int i = 0; i < listPanelProfileTab.Length; i++)
        {
            if (index == i)
            {
                listPanelProfileTab[i].SetActive(true);

            }
            else
            {
                listPanelProfileTab[i].SetActive(false);
            }
        }


        // Tab 0 shows the character type badge for usertype 1, 2 and 9999 and hides it for any
        // other type.
        if (index == 0)
        {
            txtPhoneNumberInfoTab.text = PlayerPrefs.GetString("phone");
            if (PlayerPrefs.GetInt("usertype") == 1)
            {
                GameManager.instance.typeCharacter.SetActive(true);
                GameManager.instance.typeCharacter.transform.GetChild(1).GetComponent<Text>().text = ("Nhân vật loại 1");
            }
            else if (PlayerPrefs.GetInt("usertype") == 2)
            {
                GameManager.instance.typeCharacter.SetActive(true);
                GameManager.instance.typeCharacter.transform.GetChild(1).GetComponent<Text>().text = ("Nhân vật loại 2");
            }
            else if (PlayerPrefs.GetInt("usertype") == 9999)
            {
                GameManager.instance.typeCharacter.SetActive(true);
                GameManager.instance.typeCharacter.transform.GetChild(1).GetComponent<Text>().text = ("Admin");
            }
            else
            {
                GameManager.instance.typeCharacter.SetActive(false);
            }
        }

        if (index == 1)
        {
            btnShowTabBaoMatProfile(1);

            if (PlayerPrefs.GetString("phone") != null && !PlayerPrefs.GetString("phone").Equals(string.Empty))
            {
                btnRemoveSDT.SetActive(true);
            }
            else
            {
                btnRemoveSDT.SetActive(false);
            }

        }
        else if (index == 2)
        {
        }
        else if (index == 3)
        {
            // Mode 2 asks for the looked-up nickname's history; any other mode passes null.
            if (typeUserCurrent == 2)
            {
                getMoneyChangeHistory(nicknameShow);

            }
            else
            {
                getMoneyChangeHistory(null);
            }
        }
        else
        {
            pageMoneyChangeHistory = 1;
        }

        if (index == 4)
        {
            // Only mode 1 passes null here, but getTransferDataLog adds a nickname only in mode 2,
            // so in mode 0 the player's own log is still requested.
            if (typeUserCurrent == 1)
            {
                getTransferDataLog(null);
            }
            else
            {
                getTransferDataLog(nicknameShow);
            }
        }
        else
        {
            pageMoneyTransferLog = 1;
        }
    }

    public void gotoXacThucSDT()
    {
        btnShowTabProfile(1);
        btnShowTabBaoMatProfile(1);
    }

    /// <summary>
    /// Sends the current page of the transfer log. Only mode 2 adds the nickname and labels the
    /// view as that nickname's history, so the argument is ignored otherwise. The log content is
    /// cleared right after sending, and GET_MONEY_TRANSFER_LOG fills it when the reply arrives.
    /// </summary>
    public void getTransferDataLog(string nickname)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        if (typeUserCurrent == 2)
        {
            txtInformationTransferLog.text = " Bạn đang xem lịch sử chuyển tiền của nickname " + nickname;
            data.Add("nickname", nickname);
        }
        else
        {
            txtInformationTransferLog.text = " Bạn đang xem lịch sử chuyển tiền của bạn";
        }

        data.Add("page", pageMoneyTransferLog);

        Managers.Instance.ClientSendEventToServer("get_money_transfer_log", data);
        UIManager.instance._ClearContent(moneyChangeLogContent);

    }

    /// <summary>
    /// Next has no upper bound here; the reply handler passes the page to logicHideShowBtnNextBack,
    /// which sets up the pager buttons.
    /// </summary>
    public void nextPageTranserLog()
    {
        pageMoneyTransferLog++;

        if (typeUserCurrent == 2)
        {
            getTransferDataLog(nicknameShow);
        }
        else
        {
            getTransferDataLog(null);
        }
    }

    /// <summary>
    /// Stops at page 1, so the page sent never drops below 1.
    /// </summary>
    public void prevPageTranserLog()
    {
        if (pageMoneyTransferLog == 1)
        {
            return;
        }

        pageMoneyTransferLog--;
        if (typeUserCurrent == 2)
        {
            getTransferDataLog(nicknameShow);
        }
        else
        {
            getTransferDataLog(null);
        }
    }

    /// <summary>
    /// Press feedback: the button grows to 0.82 scale for 0.2 s, then returns to 0.8.
    /// </summary>
    IEnumerator animationClickButtonPanelTab(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.82f, 0.82f, 0);
        yield return new WaitForSeconds(0.2f);
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0);
        StopCoroutine(animationClickButtonPanelTab(obj));
    }
    #endregion

    #region ShowPanelAlertInfomation
    IEnumerator animationShowPanelAlertInformation()
    {
        yield return new WaitForSeconds(0.1f);
        GameManager.instance.panelAlertInformation.transform.localScale = new Vector3(0.71f, 0.71f, 0);
        yield return new WaitForSeconds(0.1f);
        GameManager.instance.panelAlertInformation.transform.localScale = new Vector3(0.7f, 0.7f, 0);
    }
    /// <summary>
    /// Shared alert used by the reply handlers: it sets the text, activates the panel and replays
    /// the popup animator state, so a second call replaces the text of the first.
    /// </summary>
    public void showAlertInfomationPanel(string message)
    {
        GameManager.instance.txtContentAlertInfo.text = message;
        GameManager.instance.panelAlertInformation.SetActive(true);
        GameManager.instance.panelContentAlertInformation.GetComponent<Animator>().Play("popup");
    }
    #endregion
    #region BaoMatProfile
    /// <summary>
    /// Security sub-tabs: the chosen button shows child 1 and hides child 0, the others do the
    /// reverse, and only the page at the same index stays active.
    /// </summary>
    public void btnShowTabBaoMatProfile(int index)
    {
        for (int i = 0; i < btnTabBaoMatProfile.Length; i++)
        {
            if (index == i)
            {
                btnTabBaoMatProfile[i].transform.GetChild(1).gameObject.SetActive(true);
                btnTabBaoMatProfile[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                btnTabBaoMatProfile[i].transform.GetChild(1).gameObject.SetActive(false);
                btnTabBaoMatProfile[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < listTabBaoMatProfile.Length; i++)
        {
            if (index == i)
            {
                listTabBaoMatProfile[i].SetActive(true);
            }
            else
            {
                listTabBaoMatProfile[i].SetActive(false);
            }
        }
    }

    #endregion


    #region LichSuDao
    /// <summary>
    /// Requests one page of the money change history. The nickname key is always added, and callers
    /// pass null for the player's own history; service 11 and moneyType 0 are sent as fixed values.
    /// The list is cleared before sending, so the reply fills an empty list.
    /// </summary>
    public void getMoneyChangeHistory(string username)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("service", 11);
        data.Add("moneyType", 0);
        data.Add("page", pageMoneyChangeHistory);
        data.Add("nickname", username);

        UIManager.instance._ClearContent(panelHistoryMoneyTab.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).gameObject);

        Managers.Instance.ClientSendEventToServer("get_money_change_history", data);
    }


    /// <summary>
    /// Same paging pattern as the transfer log: next is unbounded, prev stops at 1, and mode 2
    /// targets nicknameShow.
    /// </summary>
    public void nextHisMoneyUser()
    {
        pageMoneyChangeHistory++;

        if (typeUserCurrent == 2)
        {
            getMoneyChangeHistory(nicknameShow);
        }
        else
        {
            getMoneyChangeHistory(null);
        }
    }

    public void prevHisMoneyUser()
    {
        if (pageMoneyChangeHistory == 1)
        {
            return;
        }

        pageMoneyChangeHistory--;
        if (typeUserCurrent == 2)
        {
            getMoneyChangeHistory(nicknameShow);
        }
        else
        {
            getMoneyChangeHistory(null);
        }
    }
    #endregion

    #region ShowPanelTransfer
    /// <summary>
    /// Opens the transfer window in place of the profile window, which it hides, and only when
    /// LogInStatus is not 0.
    /// </summary>
    public void showTransferTab(int indexTab)
    {
        if (PlayerPrefs.GetInt("LogInStatus") == 0)
        {
            showAlertInfomationPanel("Bạn chưa đăng nhập");
            return;
        }

        panelTabProfile.SetActive(false);
        panelTransfer.SetActive(true);
        btnShowTransferTab(indexTab);
    }

    /// <summary>
    /// Selects a transfer tab and loads it: tabs 0 and 1 request the agency list, tab 1 also shows
    /// the diamond balance, and tab 4 shows the diamond and safe balances, so both prefs must parse
    /// as long. Opening any tab other than 1 resets the recipient form.
    /// </summary>
    public void btnShowTransferTab(int index)
    {

        for (int i = 0; i < btnPanelTransferTab.Length; i++)
        {
            if (index == i)
            {
                StartCoroutine(animationClickButtonPanelTab(btnPanelTransferTab[i]));
                btnPanelTransferTab[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                btnPanelTransferTab[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < listPanelTransferTab.Length; i++)
        {
            if (index == i)
            {
                listPanelTransferTab[i].SetActive(true);

            }
            else
            {
                listPanelTransferTab[i].SetActive(false);
            }
        }

        if (index == 0)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            Managers.Instance.ClientSendEventToServer("user_get_agency1_list", data);
        }
        else if (index == 1)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            Managers.Instance.ClientSendEventToServer("user_get_agency1_list", data);
            txtMoneyUser.text = GameManager.instance._toPrettyString(long.Parse(PlayerPrefs.GetString("diamond")));
        }
        else if(index == 4)
        {
            Debug.Log(PlayerPrefs.GetString("diamondSafe"));
            txtCurrentMoneyKetSat.text = GameManager.instance._toPrettyString(long.Parse(PlayerPrefs.GetString("diamond")));
            txtKetSat.text = GameManager.instance._toPrettyString(long.Parse(PlayerPrefs.GetString("diamondSafe")));
        }

        // Tab 1 is skipped so that transferDiamondToOrtherTab can open it and then fill and lock
        // the recipient without this reset wiping it; the reset unlocks and whitens the name field
        // and sets currentTypeUserTransfer back to 0.
        if (index != 1)
        {
            panelStepTwoConfirmTransfer.SetActive(false);
            tenNguoiNhan.enabled = true;
            currentTypeUserTransfer = 0;
            tenNguoiNhan.text = string.Empty;
            noiDungChuyenTienText.text = string.Empty;
            codeChuyenTienText.text = string.Empty;
            soDiamondChuyen.text = string.Empty;
            tenNguoiNhan.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
    }


    /// <summary>
    /// Closing the window clears every transfer and safe input, unlocks the recipient field and
    /// sets typeUserCurrent to 1, so a later history tab shows the player's own data.
    /// </summary>
    public void hideTranferTab()
    {
        panelTransfer.SetActive(false);
        panelStepTwoConfirmTransfer.SetActive(false);
        tenNguoiNhan.enabled = true;
        guiBonText.text = string.Empty;
        rutBonText.text = string.Empty;
        rutBonOtpText.text = string.Empty;
        tenNguoiNhan.text = string.Empty;
        noiDungChuyenTienText.text = string.Empty;
        currentTypeUserTransfer = 0;
        codeChuyenTienText.text = string.Empty;
        soDiamondChuyen.text = string.Empty;
        typeUserCurrent = 1;
        tenNguoiNhan.transform.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    /// <summary>
    /// Same selection pattern as the security sub-tabs, with child 1 marking the chosen button.
    /// </summary>
    public void changeTabContentTransferTab(int index)
    {
        for (int i = 0; i < btnContentTransferTab.Length; i++)
        {
            if (index == i)
            {
                btnContentTransferTab[i].transform.GetChild(1).gameObject.SetActive(true);
                btnContentTransferTab[i].transform.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                btnContentTransferTab[i].transform.GetChild(1).gameObject.SetActive(false);
                btnContentTransferTab[i].transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < listPanelContentTransferTab.Length; i++)
        {
            if (index == i)
            {
                listPanelContentTransferTab[i].SetActive(true);
            }
            else
            {
                listPanelContentTransferTab[i].SetActive(false);
            }
        }
    }

    public void showTabDaiLy()
    {
        panelTransfer.SetActive(true);
        btnShowTransferTab(0);
    }

    /// <summary>
    /// Safe tabs use the opposite child order: child 0 marks the chosen button and child 1 marks
    /// the others.
    /// </summary>
    public void changeTabKetSat(int index)
    {
        for (int i = 0; i < listBtnTabKetSat.Length; i++)
        {
            if (index == i)
            {
                listBtnTabKetSat[i].transform.GetChild(0).gameObject.SetActive(true);
                listBtnTabKetSat[i].transform.GetChild(1).gameObject.SetActive(false);

            }
            else
            {
                listBtnTabKetSat[i].transform.GetChild(0).gameObject.SetActive(false);
                listBtnTabKetSat[i].transform.GetChild(1).gameObject.SetActive(true);              
            }
        }

        for (int i = 0; i < listPanelTabKetSat.Length; i++)
        {
            if (index == i)
            {
                listPanelTabKetSat[i].SetActive(true);

            }
            else
            {
                listPanelTabKetSat[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Preset amount buttons write their value into the deposit field; setAllValueKetSat copies the
    /// whole diamond pref string instead.
    /// </summary>
    public void setValueKetSat(int value)
    {
        guiBonText.text = value + "";
    }

    public void setAllValueKetSat()
    {
        guiBonText.text = PlayerPrefs.GetString("diamond");
    }

    public void cancelGuiBon()
    {
        guiBonText.text = string.Empty;
    }

    public void cancelRutBon()
    {
        rutBonText.text = string.Empty;
        rutBonOtpText.text = string.Empty;
    }
    #endregion

    #region DaiLy
    /// <summary>
    /// Rebuilds both agency lists from one reply: the full table, whose transfer button switches to
    /// tab 1 with the recipient locked, and the suggested list, whose button fills the recipient on
    /// the tab already open. Old rows are destroyed first; Destroy is deferred to the end of the
    /// frame, so childCount stays fixed while the loop runs and every child is visited. An empty
    /// agency1Infos leaves both lists empty.
    /// </summary>
    private void user_get_agency1_list(Socket socket, Packet packet, params object[] args)
    {
        if (danhSachDaiLyContent.transform.childCount > 0)
        {
            for (int i = 0; i < danhSachDaiLyContent.transform.childCount; i++)
            {
                Destroy(danhSachDaiLyContent.transform.GetChild(i).gameObject);
            }
        }

        if (panelDaiLyDeXuat.transform.childCount > 0)
        {
            for (int i = 0; i < panelDaiLyDeXuat.transform.childCount; i++)
            {
                Destroy(panelDaiLyDeXuat.transform.GetChild(i).gameObject);
            }
        }

        string strRecMsg = packet.ToString();
        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);

        Utils.showLog(dataPacket[1].ToString());

        if (dataPacket == null)
        {
            return;
        }

        if (danhSachDaiLyPanel == null)
        {
            return;
        }

        if (dataPacket[1]["agency1Infos"].Count == 0)
        {
           
            return;
        }

        for (int j = 0; j < 1; j++)
        {
            for (int i = 0; i < dataPacket[1]["agency1Infos"].Count; i++)
            {
                GameObject obj = Instantiate(danhSachDaiLyItem);
                obj.transform.SetParent(danhSachDaiLyContent.transform);
                obj.transform.localScale = Vector3.one;

                if ((i % 2) != 0)
                {
                    obj.GetComponent<Image>().color = new Color32(3, 23, 43, 255);
                }
                else
                {
                    obj.GetComponent<Image>().color = new Color32(4, 31, 57, 255);
                }

                obj.transform.Find("STT").GetComponent<Text>().text = i + 1 + "";
                // listDaiLy is added to on each reply and is not cleared here, so a nickname can
                // appear more than once; Update only tests membership, so repeats do not change
                // its result.
                string nickname = dataPacket[1]["agency1Infos"][i]["nickname"];
                listDaiLy.Add(nickname);
                obj.transform.Find("nickname").GetComponent<Text>().text = nickname;
                obj.transform.Find("phone").GetComponent<Text>().text = dataPacket[1]["agency1Infos"][i]["phone"];
                obj.transform.Find("name").GetComponent<Text>().text = dataPacket[1]["agency1Infos"][i]["name"];
                obj.transform.Find("address").GetComponent<Text>().text = dataPacket[1]["agency1Infos"][i]["address"];
                // nickname is declared inside the loop, so each lambda captures that row's own
                // value rather than the last one.
                obj.transform.Find("transferDiamondButton").GetComponent<Button>().onClick.AddListener(() => transferDiamondToOrtherTab(nickname, 1));

                string facebook = dataPacket[1]["agency1Infos"][i]["facebook"];
                // Rows without a facebook value keep their button but scale it to zero, which
                // hides it; only rows with a value get the click listener.
                if (facebook != null)
                {
                    obj.transform.Find("facebook").localScale = new Vector3(1, 1, 1);
                    obj.transform.Find("facebook").GetComponent<Button>().onClick.AddListener(() => openFacebook(facebook));

                }
                else
                {
                    obj.transform.Find("facebook").localScale = new Vector3(0, 0, 0);
                }

            }
        }

        for (int j = 0; j < 1; j++)
        {
            UIManager.instance._ClearContent(panelDaiLyDeXuat);
            for (int i = 0; i < dataPacket[1]["agency1Infos"].Count; i++)
            {

                GameObject obj = Instantiate(itemPanelDaiLyDeXuat);
                obj.transform.SetParent(panelDaiLyDeXuat.transform);

                obj.transform.localScale = Vector3.one;


                if ((i % 2) != 0)
                {
                    obj.GetComponent<Image>().color = new Color32(3, 23, 43, 255);
                }
                else
                {
                    obj.GetComponent<Image>().color = new Color32(4, 31, 57, 255);
                }

                obj.transform.Find("STT").GetComponent<Text>().text = i + 1 + "";
                string nickname = dataPacket[1]["agency1Infos"][i]["nickname"];
                obj.transform.Find("nickname").GetComponent<Text>().text = nickname;
                string phone = dataPacket[1]["agency1Infos"][i]["phone"];

                // A missing or empty phone leaves the prefab's own phone text in place.
                if (phone != null && !phone.Equals(string.Empty))
                {
                    obj.transform.Find("phone").GetComponent<Text>().text = phone;
                }
                obj.transform.Find("btnTransfer").GetComponent<Button>().onClick.AddListener(() => transferDiamondCurrentTab(nickname, 1));

            }
        }
    }

    public void showPanelResetPhoneAdmin()
    {
        panelShowResetPhoneForAdmin.SetActive(true);
    }

    public void hidePanelResetPhoneAdmin()
    {
        panelShowResetPhoneForAdmin.SetActive(false);
    }

    public void showPanelResetPassAdmin()
    {
        panelShowResetPassForAdmin.SetActive(true);
    }

    public void hidePanelResetPassAdmin()
    {
        panelShowResetPassForAdmin.SetActive(false);
    }

    /// <summary>
    /// Admin action on the looked-up account: sends nicknameShow with the typed password, then
    /// hides the dialog and clears the box at once, without waiting for ADMIN_RESET.
    /// </summary>
    public void resetPassUserForAdmin()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("nickname", nicknameShow);
        data.Add("password", txtPasswordResetPass.text);
        Managers.Instance.ClientSendEventToServer("admin_reset_password", data);

        hidePanelResetPassAdmin();
        txtPasswordResetPass.text = string.Empty;
    }

    /// <summary>
    /// Same pattern for the phone; ADMIN_RESET hides this panel again when the reply arrives.
    /// </summary>
    public void resetPhoneForAdmin()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("nickname", nicknameShow);
        data.Add("phone", txtPhoneResetPhone.text);
        Managers.Instance.ClientSendEventToServer("admin_reset_phone", data);

        hidePanelResetPhoneAdmin();
        txtPhoneResetPhone.text = string.Empty;
    }

    /// <summary>
    /// On WebGL the profile page is opened through ExternalEval with the name URI-escaped; on other
    /// platforms the unescaped name is passed to Application.OpenURL.
    /// </summary>
    private void openFacebook(string facebook)
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer
        || Application.platform == RuntimePlatform.WebGLPlayer)
        {
            Application.ExternalEval("window.open(\"https://www.facebook.com/" + System.Uri.EscapeUriString(facebook) + "\")");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/" + facebook);
        }
    }

    /// <summary>
    /// Used by the full agency table: switches to tab 1 first, which keeps its form, then fills and
    /// locks the recipient and grays the field; type 1 removes the cut from Update's preview.
    /// </summary>
    private void transferDiamondToOrtherTab(string toNickname, int type)
    {
        btnShowTransferTab(1);
        currentTypeUserTransfer = type;
        Instance.tenNguoiNhan.text = toNickname;
        tenNguoiNhan.enabled = false;

        tenNguoiNhan.transform.GetComponent<Image>().color = new Color32(174, 174, 174, 255);
    }

    /// <summary>
    /// Used by the suggested list, which is already shown on the send tab, so it fills and locks
    /// the recipient without switching tabs.
    /// </summary>
    private void transferDiamondCurrentTab(string toNickname, int type)
    {
        Instance.tenNguoiNhan.text = toNickname;
        currentTypeUserTransfer = type;

        tenNguoiNhan.enabled = false;
        tenNguoiNhan.transform.GetComponent<Image>().color = new Color32(174, 174, 174, 255);
    }
    #endregion

    #region CHANGE_PASSWPRD

    /// <summary>
    /// Sends only when all three boxes are filled and the new password matches its repeat; the
    /// repeat itself is not sent, and any other input shows the invalid-input alert.
    /// </summary>
    public void btnChangePassword()
    {
        if (txtMKcu.text != null && txtMKcu.text != string.Empty && txtMKmoi.text != null && txtMKmoi.text != string.Empty && txtMKmoi_again.text != null && txtMKmoi_again.text != string.Empty && txtMKmoi.text == txtMKmoi_again.text)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("oldPassword", txtMKcu.text);
            data.Add("newPassword", txtMKmoi.text);

            Managers.Instance.ClientSendEventToServer("change_password", data);
        }
        else
        {
            Instance.showAlertInfomationPanel("Thông tin bạn nhập không hơp lệ !");
        }
    }

    /// <summary>
    /// Hides the loading panel and clears the three boxes whether or not the change succeeded, then
    /// shows the server's message in either case.
    /// </summary>
    private void OnChangePassword(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();
        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);
        int status = dataPacket[1]["status"].AsInt;
        UIManager.instance.DeActiveObject(UIManager.instance.panelLoading);
        if (status == 0)
        {
            if (txtMKcu != null)
            {
                txtMKcu.text = string.Empty;
            }
            if (txtMKmoi != null)
            {
                txtMKmoi.text = string.Empty;
            }
            if (txtMKmoi_again != null)
            {
                txtMKmoi_again.text = string.Empty;
            }
        }
        else
        {
            txtMKcu.text = string.Empty;
            txtMKmoi.text = string.Empty;
            txtMKmoi_again.text = string.Empty;
        }

        showAlertInfomationPanel(dataPacket[1]["message"]);
    }
    #endregion

    #region ChuyenTien
    public void btnShowChuyenTien()
    {
        if (panelChuyenTien != null)
        {
            panelChuyenTien.SetActive(true);
        }
    }

    /// <summary>
    /// Looks up another account's transfers: stores the typed nickname, switches to mode 2 and
    /// opens profile tab 4, which calls getTransferDataLog(nicknameShow).
    /// </summary>
    public void _xemLichSuChuyenTienNickName()
    {
        if (tenNguoiNhan.text == string.Empty || tenNguoiNhan.text == null)
        {
            showAlertInfomationPanel("Bạn phải nhập nickname cần tra cứu");
        }
        else
        {
            nicknameShow = tenNguoiNhan.text;
            typeUserCurrent = 2;
            showPanelTabProfile(4);
        }
    }

    /// <summary>
    /// Builds the confirmation text before any request is sent. Usertype 1 pays no fee; every other
    /// type receives 98% and pays 2%, both truncated, so 1050 Bon gives a fee of 21 and 1029
    /// received. A non-numeric amount throws on long.Parse and shows the invalid-input alert, with
    /// the dialog already active.
    /// </summary>
    public void btnChuyenTien()
    {
        try
        {
            GameManager.instance.panelDialogTranferMoney.SetActive(true);
            string msg = "Người nhận: " + tenNguoiNhan.text;
            long sotienChuyen = long.Parse(soDiamondChuyen.text);
            msg += "\nSố Bon chuyển: " + GameManager.instance._toPrettyString(sotienChuyen);

            long sotiennhan;
            long phichuyen;
            if (PlayerPrefs.GetInt("usertype") == 1)
            {
                sotiennhan = sotienChuyen;
                phichuyen = 0;
            }
            else
            {
                sotiennhan = (sotienChuyen * 98) / 100;
                phichuyen = (sotienChuyen * 2) / 100;
            }
            msg += "\nPhí chuyển: " + GameManager.instance._toPrettyString(phichuyen);
            if (PlayerPrefs.GetInt("usertype") == 2)
            {
                msg += " (Nếu là Đại lý Cấp 2 chuyển cho Cấp 1 sẽ không mất phí)";
            }
            msg += "\nSố Bon nhận được: " + GameManager.instance._toPrettyString(sotiennhan);

            GameManager.instance.txtDialogTranferMoney.text = msg;
        }
        catch (System.Exception)
        {
            showAlertInfomationPanel("Thông tin Không hợp lệ");
        }
    }

    /// <summary>
    /// First step of a transfer: an empty transfer_money request, after which TRANSFER_MONEY shows
    /// the code step; the recipient and amount are sent only with the code, in
    /// _EnterCodeChuyenTienClick.
    /// </summary>
    public void ExcuteTranferMoney()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        Managers.Instance.ClientSendEventToServer("transfer_money", data);
    }

    public void closePanelDialogTranferMoney()
    {
        if (GameManager.instance.panelDialogTranferMoney != null)
        {
            GameManager.instance.panelDialogTranferMoney.SetActive(false);
            GameManager.instance.txtDialogTranferMoney.text = string.Empty;
        }
    }

    /// <summary>
    /// Final transfer reply: hides the loading overlay shown by _EnterCodeChuyenTienClick, shows
    /// the server's message, and on status 0 clears the recipient, amount, code and content fields.
    /// </summary>
    public void ENTER_CODE_TRANSFER_MONEY(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);
        int status = dataPacket[1]["status"].AsInt;

        showAlertInfomationPanel(dataPacket[1]["message"]);
        GameManager.instance.loadingData.SetActive(false);
        if (status == 0)
        {

            if (tenNguoiNhan != null)
            {
                tenNguoiNhan.text = string.Empty;
            }

            if (soGoldChuyen != null)
            {
                soGoldChuyen.text = string.Empty;
            }

            if (soDiamondChuyen != null)
            {
                soDiamondChuyen.text = string.Empty;
            }

            if (codeChuyenTienText != null)
            {
                codeChuyenTienText.text = string.Empty;
            }

            if (noiDungChuyenTienText != null)
            {
                noiDungChuyenTienText.text = string.Empty;
            }
            showAlertInfomationPanel(dataPacket[1]["message"]);
        }
    }

    /// <summary>
    /// Status 0 reveals the code entry step; the OTP button is shown again in both branches, so the
    /// player can ask for a new code.
    /// </summary>
    private void TRANSFER_MONEY(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);

        int status = dataPacket[1]["status"].AsInt;
        if (status == 0)
        {
            panelStepTwoConfirmTransfer.SetActive(true);
            showAlertInfomationPanel("Một mã OTP đã gửi về SDT của bạn");

            getOtpChuyenTienButton.gameObject.SetActive(true);
        }
        else
        {
            showAlertInfomationPanel(dataPacket[1]["message"]);
            getOtpChuyenTienButton.gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// Sends recipient, diamond, content and code, each only when its field is non-empty, so the
    /// server gets a missing key rather than an empty value. The loading overlay goes up first and
    /// comes down in ENTER_CODE_TRANSFER_MONEY, or here if parsing the amount throws.
    /// </summary>
    public void _EnterCodeChuyenTienClick()
    {
        Debug.Log("sotienchuyen " + soDiamondChuyen.text);

        try
        {
            GameManager.instance.loadingData.SetActive(true);
            Dictionary<string, object> data = new Dictionary<string, object>();
            if (tenNguoiNhan.text != null && tenNguoiNhan.text != string.Empty)
            {
                data.Add("receiverNickname", tenNguoiNhan.text);
            }

            if (soDiamondChuyen.text != null && soDiamondChuyen.text != string.Empty)
            {
                data.Add("diamond", long.Parse(soDiamondChuyen.text));
            }

            if (noiDungChuyenTienText.text != null && noiDungChuyenTienText.text != string.Empty)
            {
                data.Add("content", noiDungChuyenTienText.text);
            }

            if (codeChuyenTienText.text != null && codeChuyenTienText.text != string.Empty)
            {
                data.Add("code", codeChuyenTienText.text);
            }

            Managers.Instance.ClientSendEventToServer("enter_code_transfer_money", data);
        }
        catch (System.Exception)
        {
            GameManager.instance.loadingData.SetActive(false);
            showAlertInfomationPanel("Thông tin không hợp lệ");
        }
    }

    /// <summary>
    /// Step one of phone verification: sends the typed number, and OnRegisterPhone moves to step
    /// two when the server accepts it.
    /// </summary>
    public void btnRegisterPhoneStepOne()
    {
        if (txtNhapSoDTXacThuc != null && txtNhapSoDTXacThuc.text != string.Empty)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("phone", txtNhapSoDTXacThuc.text);
            Managers.Instance.ClientSendEventToServer("register_phone", data);
        }
        else
        {
            showAlertInfomationPanel("Bạn phải nhập đúng số điện thoại để xác thực");
        }
    }

    /// <summary>
    /// Sends soDT, captured when step one succeeded, with the typed code, so editing the number box
    /// after step one does not change what is sent.
    /// </summary>
    public void btnRegisterPhoneStepTwo()
    {
        if (txtNhapCodeXacThuc != null && txtNhapCodeXacThuc.text != string.Empty)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("phone", soDT);
            data.Add("code", txtNhapCodeXacThuc.text);

            Managers.Instance.ClientSendEventToServer("enter_code_register_phone", data);
            Debug.Log("Sent enter_code_register_phone !!!");
        }
        else
        {
            showAlertInfomationPanel("Bạn phải nhập đúng OTP đã gửi về ");
        }
    }

    /// <summary>
    /// Cancelling hides step two and clears both boxes; soDT keeps its last value until the next
    /// accepted step one.
    /// </summary>
    public void btnCancelRegister()
    {
        panelSetpTwo.SetActive(false);
        txtNhapSoDTXacThuc.text = string.Empty;
        txtNhapCodeXacThuc.text = string.Empty;
    }

    /// <summary>
    /// On status 0 copies the number box into soDT at the moment the reply arrives and shows step
    /// two; any other status shows the server's message and leaves step two closed.
    /// </summary>
    private void OnRegisterPhone(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);

        if (dataPacket != null)
        {
            int status = dataPacket[1]["status"].AsInt;

            if (status == 0)
            {
                soDT = txtNhapSoDTXacThuc.text;
                if (panelSetpTwo != null)
                {
                    panelSetpTwo.SetActive(true);
                }
            }
            else
            {
                showAlertInfomationPanel(dataPacket[1]["message"]);
            }
        }
    }

    /// <summary>
    /// Stores soDT, the number that step two sent, not what is in the box now.
    /// </summary>
    private void OnEnterCodeRegisterPhone(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);
        if (dataPacket != null)
        {
            int status = dataPacket[1]["status"].AsInt;

            Utils.showLog(dataPacket[1].ToString());

            // Success marks the account verified: auth 1, the phone saved to PlayerPrefs, the
            // verification form hidden and the remove button shown, the reverse of REMOVE_PHONE.
            if (status == 0)
            {
                if (panelNhapCodeXacThuc != null)
                {
                    panelNhapCodeXacThuc.SetActive(false);
                }
                showAlertInfomationPanel("Xác thực thành công !");
                panelTotal.SetActive(false);
                PlayerPrefs.SetInt("auth", 1);
                PlayerPrefs.SetString("phone", soDT);
                txtPhoneNumberSe.text = soDT;

                btnXacThuc.SetActive(false);
                btnRemoveSDT.SetActive(true);
                panelTxtPhoneInfoTab.SetActive(true);
                txtPhoneNumberInfoTab.text = soDT;
                txtStatus.text = "Tài khoản của bạn đã được xác thực số điện thoại";
                txtNhapSoDTXacThuc.text = string.Empty;
                txtNhapCodeXacThuc.text = string.Empty;
            }
            else
            {
                showAlertInfomationPanel(dataPacket[1]["message"]);
            }
        }
    }
    #endregion

    #region Ket_Sat

    /// <summary>
    /// Both safe panels show the safe balance from the diamondSafe pref, which must parse as a
    /// long; the safe reply handlers update that pref after each successful request.
    /// </summary>
    public void _ShowPanelRutBonKetSat()
    {
        if (panelRutBonKetSat != null)
        {
            panelRutBonKetSat.SetActive(true);
        }
        rutBonKetText.text = GameManager.instance._toPrettyString(long.Parse(PlayerPrefs.GetString("diamondSafe")));
    }

    public void _HidePanelRutBonKetSat()
    {
        if (panelRutBonKetSat != null)
        {
            panelRutBonKetSat.SetActive(false);
        }
        getOtpButton.SetActive(true);
    }

    public void _ShowPanelGuiBonKetSat()
    {
        if (panelGuiBonKetSat != null)
        {
            panelGuiBonKetSat.SetActive(true);
        }
        guiBonKetText.text = GameManager.instance._toPrettyString(long.Parse(PlayerPrefs.GetString("diamondSafe")));
    }

    public void _HihePanelGuiBonKetSat()
    {
        if (panelGuiBonKetSat != null)
        {
            panelGuiBonKetSat.SetActive(false);
        }
    }

    /// <summary>
    /// Parses the deposit amount, sends add_diamond_safe, then clears the box and closes the panel
    /// before the reply; a non-numeric amount throws before anything is sent and only shows the
    /// alert.
    /// </summary>
    public void _OkGuiBon()
    {
        try
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("diamond", long.Parse(guiBonText.text));
            Managers.Instance.ClientSendEventToServer("add_diamond_safe", data);
            guiBonText.text = string.Empty;
            _HihePanelGuiBonKetSat();
        }
        catch(System.Exception)
        {
            showAlertInfomationPanel("Dữ liệu không hợp lệ!");
        }
    }

    /// <summary>
    /// On success stores the new safe balance from the reply and redraws both balances; the diamond
    /// pref is only read here, so the wallet figure shows whatever value is already stored.
    /// </summary>
    private void ADD_DIAMOND_SAFE(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);

        if (dataPacket != null)
        {
            int status = dataPacket[1]["status"].AsInt;

            if (status == 0)
            {
                showAlertInfomationPanel("Thành công !");
                PlayerPrefs.SetString("diamondSafe", dataPacket[1]["diamondSafe"]);
                txtCurrentMoneyKetSat.text = GameManager.instance._toPrettyString(long.Parse(PlayerPrefs.GetString("diamond")));
                txtKetSat.text = GameManager.instance._toPrettyString(long.Parse(PlayerPrefs.GetString("diamondSafe")));
            }
            else
            {
                showAlertInfomationPanel(dataPacket[1]["message"]);
            }
        }
    }

    private void GET_OTP_DIAMOND_SAFE(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);

        if(dataPacket != null)
        {
            int status = dataPacket[1]["status"].AsInt;
            if (status == 0)
            {
                showAlertInfomationPanel("Một mã OTP đã gửi về số điện thoại của bạn");
            }
            else
            {
                showAlertInfomationPanel(dataPacket[1]["message"]);
            }
        }
    }

    /// <summary>
    /// Relies on deferred Destroy in the same way as the agency list clearing, so every child is
    /// visited.
    /// </summary>
    private void clearLichSuChuyenTien()
    {
        if (moneyChangeLogContent.transform.childCount > 0)
        {
            for (int i = 0; i < moneyChangeLogContent.transform.childCount; i++)
            {
                Destroy(moneyChangeLogContent.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Renders one page of transfer rows into the content that getTransferDataLog cleared, with the
    /// same empty-list and pager handling as the money change history; each row shows sender,
    /// receiver, amount, fee, amount received, time and content.
    /// </summary>
    private void GET_MONEY_TRANSFER_LOG(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();
        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);
        Utils.showLog(dataPacket[1].ToString());
        if (dataPacket == null)
        {
            return;
        }
   
        if (dataPacket[1]["transferLogInfos"].Count == 0)
        {
            panelActionTransferLog.SetActive(false);
            txtNodataTransferLogs.SetActive(true);

            return;
        }

        txtNodataTransferLogs.SetActive(false);
        panelActionTransferLog.SetActive(true);

        GameManager.instance.logicHideShowBtnNextBack(dataPacket[1], panelActionTransferLog, pageMoneyTransferLog);

        for (int i = 0; i < dataPacket[1]["transferLogInfos"].Count; i++)
        {
            GameObject obj = Instantiate(moneyChangeLogItem);
            obj.transform.SetParent(moneyChangeLogContent.transform);
            obj.transform.localScale = Vector3.one;

            if ((i % 2) != 0)
            {
                obj.GetComponent<Image>().color = new Color32(3, 23, 43, 255);
            }
            else
            {
                obj.GetComponent<Image>().color = new Color32(4, 31, 57, 255);
            }

            obj.transform.Find("fromNickname").GetComponent<Text>().text = dataPacket[1]["transferLogInfos"][i]["fromNickname"];
            obj.transform.Find("toNickname").GetComponent<Text>().text = dataPacket[1]["transferLogInfos"][i]["toNickname"];
            obj.transform.Find("diamondTransfer").GetComponent<Text>().text = GameManager.instance._toPrettyString(dataPacket[1]["transferLogInfos"][i]["diamondTransfer"].AsLong);
            obj.transform.Find("fee").GetComponent<Text>().text = GameManager.instance._toPrettyString(dataPacket[1]["transferLogInfos"][i]["fee"].AsLong);
            obj.transform.Find("diamondRev").GetComponent<Text>().text = GameManager.instance._toPrettyString(dataPacket[1]["transferLogInfos"][i]["diamondRev"].AsLong);
            obj.transform.Find("time").GetComponent<Text>().text = dataPacket[1]["transferLogInfos"][i]["time"];
            obj.transform.Find("content").GetComponent<Text>().text = dataPacket[1]["transferLogInfos"][i]["content"];
        }
    }

    /// <summary>
    /// Withdrawal reply: on success stores the new safe balance, redraws both balances and clears
    /// the amount and OTP boxes, which _OkRutBonClick left filled.
    /// </summary>
    private void GET_DIAMOND_SAFE(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);

        if(dataPacket != null)
        {
            int status = dataPacket[1]["status"].AsInt;
            if(status == 0)
            {
                showAlertInfomationPanel("Thành công !");
                PlayerPrefs.SetString("diamondSafe", dataPacket[1]["diamondSafe"]);
                txtCurrentMoneyKetSat.text = GameManager.instance._toPrettyString(long.Parse(PlayerPrefs.GetString("diamond")));
                txtKetSat.text = GameManager.instance._toPrettyString(long.Parse(PlayerPrefs.GetString("diamondSafe")));
                rutBonText.text = string.Empty;
                rutBonOtpText.text = string.Empty;
            }
            else
            {
                showAlertInfomationPanel(dataPacket[1]["message"]);
            }
        }
    }

    /// <summary>
    /// Asks the server for the withdrawal OTP; GET_OTP_DIAMOND_SAFE reports the result.
    /// </summary>
    public void _RutBonGetOtpClick()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        Managers.Instance.ClientSendEventToServer("get_otp_diamond_safe", data);
    }

    /// <summary>
    /// Both the amount and the OTP are parsed as long, so the code is sent as a number: a code
    /// typed as 0123 goes as 123, and a code with letters throws and only shows the alert.
    /// </summary>
    public void _OkRutBonClick()
    {
        try
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("diamond", long.Parse(rutBonText.text));
            data.Add("code", long.Parse(rutBonOtpText.text));
            Managers.Instance.ClientSendEventToServer("get_diamond_safe", data);
            guiBonText.text = string.Empty;
            _HidePanelRutBonKetSat();
        }
        catch(System.Exception)
        {
            showAlertInfomationPanel("Dữ liệu không hợp lệ!");
        }
    }

    public void _HidePanelNhapMaXacThuc()
    {
        if (panelNhapCodeXacThuc != null)
        {
            panelNhapCodeXacThuc.SetActive(false);
        }
    }

    /// <summary>
    /// The send tab's OTP button runs the same empty transfer_money request as ExcuteTranferMoney.
    /// </summary>
    public void _GetOTPCodeChuyenTien()
    {
        ExcuteTranferMoney();
    }
    #endregion

    #region Chi_Tiet_Nickname
    public void _hideMoneyTransferLog()
    {
        moneyChangeLogPanel.SetActive(false);
    }

    /// <summary>
    /// Sends a details lookup for the typed nickname; the panel itself opens only when
    /// get_details_nickname succeeds. The reset buttons show only when the player's own usertype is
    /// 9999.
    /// </summary>
    public void _openChiTietNicknamePanel()
    {
        if (tenNguoiNhan.text == string.Empty || tenNguoiNhan.text == null)
        {
            showAlertInfomationPanel("Bạn phải nhập nickname cần tra cứu");
        } else
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("nickname", tenNguoiNhan.text);
            Managers.Instance.ClientSendEventToServer("get_details_nickname", data);

            nicknameShow = tenNguoiNhan.text;
            if (PlayerPrefs.GetInt("usertype") == 9999)
            {
                btnResetPassAdmin.SetActive(true);
                btnResetPhoneAdmin.SetActive(true);
            } else
            {
                btnResetPassAdmin.SetActive(false);
                btnResetPhoneAdmin.SetActive(false);
            }
        }

        
    }

    /// <summary>
    /// Clears nicknameShow and the lookup mode so later history calls do not target the closed
    /// lookup.
    /// </summary>
    public void _closeChiTietNicknamePanel()
    {
        chitTietNicknamePanel.SetActive(false);
        nicknameShow = string.Empty;
        typeShowChangeHistory = 1;
        typeUserCurrent = 1;
    }

    /// <summary>
    /// Lock sends state 1 and unlock sends state 0, the same values get_details_nickname reads
    /// back; the dialog closes before the reply, and change_user_state refreshes the panel.
    /// </summary>
    public void _khoaTaiKhoanButton()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("nickname", nicknameShow);
        data.Add("state", 1);
        Managers.Instance.ClientSendEventToServer("change_user_state", data);
        _dimissKhoaTaiKhoanDialog();
    }

    public void _moTaiKhoanButton()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("nickname", nicknameShow);
        data.Add("state", 0);
        Managers.Instance.ClientSendEventToServer("change_user_state", data);
        _dimissKhoaTaiKhoanDialog();
    }

    public void _showKhoaTaiKhoanDialog()
    {
        khoaTaiKhoanDialog.SetActive(true);
    }

    public void _dimissKhoaTaiKhoanDialog()
    {
        khoaTaiKhoanDialog.SetActive(false);
    }

    /// <summary>
    /// Fills the lookup panel from userInfo. diamond, gold, diamondSafe, userType and state go
    /// through long.Parse or int.Parse, so a missing or non-numeric value throws. userType 1, 2 and
    /// 9999 map to their labels and any other value to the normal label; a failed lookup shows the
    /// message and resets the lookup state through _closeChiTietNicknamePanel.
    /// </summary>
    private void get_details_nickname(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);

        if (dataPacket == null)
        {
            return;
        }

        int status = dataPacket[1]["status"].AsInt;
        if (status == 0)
        {
            SimpleJSON.JSONNode userInfo = dataPacket[1]["userInfo"];
            nicknameShow = userInfo["nickname"];
            userIdShow = userInfo["userId"];
            nicknameText.text = nicknameShow;
            userNameText.text = userInfo["username"];
            if (userInfo["phone"] != null)
            {
                phoneText.text = userInfo["phone"];
            } else
            {
                phoneText.text = "Chưa đăng ký SDT";
            }
            diamondText.text = GameManager.instance._toPrettyString(long.Parse(userInfo["diamond"]));
            silverText.text = GameManager.instance._toPrettyString(long.Parse(userInfo["gold"]));
            diamondSafeText.text = GameManager.instance._toPrettyString(long.Parse(userInfo["diamondSafe"]));

            string level = "Bình thường";
            if (int.Parse(userInfo["userType"]) == 1)
            {
                level = "DL Cấp 1";
            } else if (int.Parse(userInfo["userType"]) == 2)
            {
                level = "DL Cấp 2";
            } else if (int.Parse(userInfo["userType"]) == 9999)
            {
                level = "Admin";
            }
            userTypeText.text = level;

            state = int.Parse(userInfo["state"]);

            chitTietNicknamePanel.SetActive(true);
            if (state == 0)
            {
                khoaTaiKhoanButton.gameObject.SetActive(true);
                moKhoaTaiKhoanButton.gameObject.SetActive(false);
                showKhoaTaiKhoanDilogButton.gameObject.SetActive(true);
                showMoKhoaTaiKhoanDiglogButton.gameObject.SetActive(false);
                userStateText.text = "Đang hoạt động";
                khoaTaiKhoanDialogText.text = "Bạn muốn khóa tài khoản có nickname là " + nicknameShow;
            }
            else
            {
                khoaTaiKhoanButton.gameObject.SetActive(false);
                moKhoaTaiKhoanButton.gameObject.SetActive(true);
                showKhoaTaiKhoanDilogButton.gameObject.SetActive(false);
                showMoKhoaTaiKhoanDiglogButton.gameObject.SetActive(true);
                userStateText.text = "Đã bị khóa";
                khoaTaiKhoanDialogText.text = "Bạn muốn mở khóa tài khoản có nickname là " + nicknameShow;
            }
        } else
        {
            showAlertInfomationPanel(dataPacket[1]["message"]);
            _closeChiTietNicknamePanel();
        }
    }

    /// <summary>
    /// A successful lock or unlock re-runs _openChiTietNicknamePanel, which rereads the recipient
    /// box rather than nicknameShow and requests fresh details, so the buttons switch to the new
    /// state; a failure shows the message in UIManager's dialog and closes the lookup.
    /// </summary>
    private void change_user_state(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);

        if (dataPacket == null)
        {
            return;
        }

        int status = dataPacket[1]["status"].AsInt;
        Utils.showLog(dataPacket[1].ToString());
        if (status == 0)
        {
            _openChiTietNicknamePanel();
        }
        else
        {
            UIManager.instance.ActiveObject(UIManager.instance.panelDialog);
            UIManager.instance.txtLog.text = dataPacket[1]["message"];
            _closeChiTietNicknamePanel();
        }
    }

    /// <summary>
    /// Each history button opens another game's history viewer for nicknameShow, so it targets the
    /// looked-up account only while the lookup is open; after _closeChiTietNicknamePanel the value
    /// is empty.
    /// </summary>
    public void _historyTaiXiu()
    {
        DoProgress.instance.displayResultHistory(nicknameShow);
    }

    /// <summary>
    /// Sets mode 2 before opening tab 3, so btnShowTabProfile requests the change history of
    /// nicknameShow.
    /// </summary>
    public void _historyTransferMoneyUser()
    {
        typeUserCurrent = 2;
        showPanelTabProfile(3);
    }

    public void _historyTamQuoc()
    {
        SlotMachine3x5Manager.Instance.PlayHistory(nicknameShow);
    }

    public void _historyKimCuong()
    {
        DoProgress.instance.displayGamePlayKimCuong();
        KimCuongManager.instance.getKimCuongPlayHistory(nicknameShow);
    }

    public void _historyBom()
    {
        DoProgress.instance.displayHistoryBomTan(nicknameShow);
    }

    public void _historyMiniPocker()
    {
        DoProgress.instance.displayResultHistoryMinipoker(nicknameShow);
    }

    public void _historyMiniBaCay()
    {
        DoProgress.instance.displayHistoryMini3Cay(nicknameShow);
    }

    public void _historyCaoThap()
    {
        DoProgress.instance.displayHistoryMiniCaoThap(nicknameShow);
    }
    #endregion



    #region VIP_POINT

    /// <summary>
    /// Builds the confirmation text from the VP and Su figures that vip_update_point last wrote.
    /// </summary>
    public void showConfirmDoiThuongVipPoint()
    {
        txtContentConfirm.text = "Bạn có chắc chắn muốn đổi thưởng " + txtPointBonus.text + " lấy " + txtSuBonus.text + " Su";

        panelConfirmDoiThuong.SetActive(true);
    }

    public void hideConfirmDoiThuongVipPoint()
    {
        txtContentConfirm.text = string.Empty;
        panelConfirmDoiThuong.SetActive(false);
    }

    /// <summary>
    /// Sends vip_get_bonus with an empty payload and closes the dialog at once.
    /// </summary>
    public void doiThuongVipPoint()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        Managers.Instance.ClientSendEventToServer("vip_get_bonus", data);

        hideConfirmDoiThuongVipPoint();
    }


    /// <summary>
    /// Fill ratio and label for the VIP bar: 45.6 of 100 sets the slider to 0.456 and the text to
    /// 45/100, with the current value floored. max is a float, so 0 gives an infinite or NaN ratio
    /// rather than an exception.
    /// </summary>
    public void CalculateVipPoint(float current, float max)
    {
        sliderVipPoint.value = current / max;
        txtCurrentMaxVip.text = System.Convert.ToInt32(System.Math.Floor(current)) + "/" + max;
    }

    public void showPanelInfoVp()
    {
        panelInfoVP.SetActive(true);
    }

    public void hidePanelInfoVp()
    {
        panelInfoVP.SetActive(false);
    }

    /// <summary>
    /// Redraws the VIP block from one update: the current and next rank images by vipLevel, the
    /// level text image in two places, the claimable bonus floored to whole VP with its Su value,
    /// then the progress bar from vipPoint over nextVipPoint. Level 4 has no next rank, so its next
    /// image is hidden.
    /// </summary>
    private void vip_update_point(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);

        Utils.showLog(dataPacket[1].ToString());

        float vipPoint = dataPacket[1]["vipPoint"].AsFloat;
        float nextVipPoint = dataPacket[1]["nextVipPoint"].AsFloat;

        if (dataPacket[1]["vipLevel"].AsInt != 4)
        {
            Instance.imgRankNext.SetActive(true);
            Instance.imgRankNext.transform.GetComponent<Image>().sprite = Instance.listImgRank[dataPacket[1]["vipLevel"].AsInt + 1];
        }
        else
        {
            Instance.imgRankNext.SetActive(false);
        }

        imgRankCurrent.transform.GetComponent<Image>().sprite = listImgRank[dataPacket[1]["vipLevel"].AsInt];
        imgRankCurrentText.transform.GetComponent<Image>().sprite = listTxtImgRank[dataPacket[1]["vipLevel"].AsInt];
        imgRankCurrentText.transform.GetComponent<Image>().SetNativeSize();

        imgRankUser.transform.GetComponent<Image>().sprite = listTxtImgRank[dataPacket[1]["vipLevel"].AsInt];
        
        // A bonus of 12.7 points becomes 12 VP, and this floored value is what
        // convertSuBonusVipPoint multiplies.
        int vp = System.Convert.ToInt32(System.Math.Floor(dataPacket[1]["vipPointBonus"].AsFloat));
        txtPointBonus.text = vp + " VP";
        convertSuBonusVipPoint(vp, dataPacket[1]["vipLevel"].AsInt);
        CalculateVipPoint(vipPoint, nextVipPoint);
    }

    /// <summary>
    /// Su per VP rises with the level: 300, 500, 700, 1000 and 1500 for levels 0 to 4, so 12 VP at
    /// level 2 gives 8400. Any other level leaves 0.
    /// </summary>
    public void convertSuBonusVipPoint(float vipPointBonus, int level)
    {
        float silver = 0;
        if (level == 0)
        {
            silver = vipPointBonus * 300;
        }
        else if (level == 1)
        {
            silver = vipPointBonus * 500;

        }
        else if (level == 2)
        {
            silver = vipPointBonus * 700;
        }
        else if (level == 3)
        {
            silver = vipPointBonus * 1000;
        }
        else if (level == 4)
        {
            silver = vipPointBonus * 1500;
        }

        txtSuBonus.text = silver + "";
    }

    /// <summary>
    /// Only announces the level-up and logs the packet; the new figures arrive through
    /// vip_update_point.
    /// </summary>
    private void vip_level_up(Socket socket, Packet packet, params object[] args)
    {
        string strRecMsg = packet.ToString();

        var dataPacket = SimpleJSON.JSON.Parse(strRecMsg);
        showAlertInfomationPanel("Chúc mừng bạn lên cấp Vip Point, hãy kiểm tra chi tiết trong thông tin cá nhân");
        Utils.showLog(dataPacket[1].ToString());
    }
    #endregion
}
