/*
 * Runs the account screens of a Unity client that talks to a game server over Socket.IO through
 * Managers. Start subscribes handlers for login, token login, registration, nickname, password
 * reset and connection events; button methods send requests, and each reply handler reads element
 * 1 of the parsed packet array for status (0 means success), message and data, then switches
 * panels and fills PlayerPrefs and ProfileUser. The PlayerPrefs keys "LogInStatus" and "token"
 * carry a session across runs: a successful login writes both, and every connect reads the status
 * and, when it is 1, sends the token back. Facebook login initializes the SDK when needed,
 * requests public_profile and stores the returned id and name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using BestHTTP;
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Events;
using SimpleJSON;
using Facebook.Unity;
using System.IO;

/// <summary>
/// Meant to be the single LogIn in the scene, reached through the static instance; its handlers
/// must be subscribed in Start before any server reply can be handled.
/// </summary>
public class LogIn : MonoBehaviour
{
    /// <summary>
    /// Copy of the stored "LogInStatus" taken in LoginListener at connect time; CheckLogIn reads it
    /// one frame later to decide whether to send the token.
    /// </summary>
    private int LoginStatus;

    public Image imgCapcha;
    public GameObject panelMain;

    [Header("QuenMK")]
    public InputField txtQuenMK_userName;
    public GameObject panelQuenMK;
    public GameObject quenMkStepOne;
    public GameObject quenMkStepTwo;
    public GameObject panelNhapCode_QuenMK;
    public InputField txtNhapCode_QuenMK;
    public InputField txtNhapPass_QuenMK;
    public InputField txtNhapPass_QuenMK_NhapLai;
    public GameObject panelDialog;

    public GameObject panelNotLogin;
    public GameObject panelUserLogin;
    public Text txtDiaLog;

    public GameObject btnMiniGame;

    /// <summary>
    /// Set by the first Awake only; a second LogIn object stays alive but is not reachable through
    /// this field.
    /// </summary>
    public static LogIn instance;
    public bool isLogin = false;
    public bool isClickLogin = false;
    public bool isClickRegister = false;
    /// <summary>
    /// Status of the most recent login or login_token reply, where 0 is success.
    /// </summary>
    int _statusLogin;
    /// <summary>
    /// Number of LoginListener calls; only the first one, when this is 0, subscribes login_token
    /// again.
    /// </summary>
    int countReLogin = 0;

    public GameObject panelLoadAutoLogin;

    [Header("LogIn")]
    public InputField txtTenDN;
    public InputField txtMatKhau;
    public InputField txtCapcha;

    [Header("Register")]
    public InputField txtTenDN_DK;
    public InputField txtMatKhau_DK;
    public InputField txtNhapLaiMK_DK;

    [Header("Other")]
    public GameObject panelAllLogin;
    public GameObject panelLogIn;
    public GameObject panelRegister;
    public GameObject panelNhapTen;
    public GameObject buttonBack;
    public GameObject panelLoadingWhenLogIn;
    public Text txtLog;
    public InputField tenNV;
    public Text txtLogNhapTen;
    /// <summary>
    /// Characters that btnNhapTen rejects anywhere in a nickname through IndexOfAny.
    /// </summary>
    private char[] badChars = { '[', ']', '{', '}', '!', '@', '#', '$', '%', '.', '&', '*', '(', ')' };

    void Awake()
    {
        // Keeps the first registered object: a later Awake returns here without replacing
        // instance.
        if (instance != null)
        {
            return;
        }
        instance = this;
    }

    /// <summary>
    /// Passed to FB.Init as the hide-Unity handler, so game time stops (timeScale 0) while the
    /// Facebook overlay hides the game and resumes at 1 when it is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (isGameShown)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Runs either straight from LogInFaceBook when the SDK is ready or as FB.Init's callback;
    /// AuthCallback receives the login result.
    /// </summary>
    void FBInitCallback()
    {
        FB.ActivateApp();
        FB.LogInWithReadPermissions(new List<string>() { "public_profile" }, AuthCallback);
    }

    // Use this for initialization
    void Start()
    {
        // GameObject.Find sees only active objects, so the object named "txtLog" must be active
        // when Start runs for this fallback to find it.
        if (txtLog == null)
        {
            txtLog = GameObject.Find("txtLog").GetComponent<Text>();
        }

        // GetInt returns 0 for a missing key, so a first run counts as logged out: the login
        // screen is shown with the last username and the game containers hidden. With status 1
        // only the flag is set here; the panels change once the token reply arrives.
        if (PlayerPrefs.GetInt("LogInStatus") == 0)
        {
            isLogin = false;
            panelNotLogin.SetActive(true);
            panelUserLogin.SetActive(false);
            txtTenDN.text = PlayerPrefs.GetString("username");
            GameManager.instance.allGamePlayTaiXiu.SetActive(false);
            GameManager.instance.allMiniGame.SetActive(false);

        }
        else
        {
            isLogin = true;
        }

        panelRegister.SetActive(false);
        panelLogIn.SetActive(false);
        // Each server event is routed to its handler; "connect" leads through OnConnected and
        // LoginListener into the token login.
        Managers.Instance.ClientListenEventFromServer("login", OnLogIn);
        Managers.Instance.ClientListenEventFromServer("login_token", OnLogInToken);
        Managers.Instance.ClientListenEventFromServer("register", OnRegister);
        Managers.Instance.ClientListenEventFromServer("register_nickname", OnRegisterNickname);
        Managers.Instance.ClientListenEventFromServer("system_maintenance_notify", SYSTEM_MAINTENANCE_NOTIFY);

        Managers.Instance.ClientListenEventFromServer("forgot_password", OnForgotPassword);
        Managers.Instance.ClientListenEventFromServer("enter_code_forgot_password", OnEnterCodeForgotPassword);
        Managers.Instance.ClientListenEventFromServer("connect", OnConnected);
        Managers.Instance.ClientListenEventFromServer("disconnect", OnServerDisconnect);
        Managers.Instance.ClientListenEventFromServer("error", OnError);
    }

    /// <summary>
    /// The message is shown only when an active object named "Panel_Dialog" exists; otherwise the
    /// notice is dropped.
    /// </summary>
    void SYSTEM_MAINTENANCE_NOTIFY(Socket socket, Packet packet, params object[] args)
    {
        JSONNode jsonResult = JSON.Parse(packet.ToString());

        //thong bao
        GameObject g = null;
        g = GameObject.Find("Panel_Dialog");
        if (g != null)
        {
            ProfileUser.Instance.showAlertInfomationPanel(jsonResult[1]["message"]);

        }
    }

    /// <summary>
    /// Hides the dialog by moving it to y = 2000 instead of deactivating it, so it stays active and
    /// the GameObject.Find in SYSTEM_MAINTENANCE_NOTIFY can still find it; the text cleared is
    /// child 2 of the dialog's first child.
    /// </summary>
    public void closePanel_SYSTEM_MAINTENANCE_NOTIFY()
    {
        GameObject g = null;
        g = GameObject.Find("Panel_Dialog");
        if (g != null)
        {
            g.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 2000, 0);
            g.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = string.Empty;
        }
    }

    /// <summary>
    /// Registers the "login_token" handler again on the first connect of a start only, then reads
    /// the stored LogInStatus before the one-frame loading check.
    /// </summary>
    public void LoginListener()
    {
        // Post-increment compares the old value: the first call sees 0 and subscribes, leaving 1,
        // and every later call sees 1 or more and skips it.
        if (countReLogin++ == 0)
        {
            Managers.Instance.ClientListenEventFromServer("login_token", OnLogInToken);
        }
        // Read now rather than inside the coroutine, so the status as of this connect decides
        // whether the token is sent.
        LoginStatus = PlayerPrefs.GetInt("LogInStatus");
        StartCoroutine(CheckLogIn());
    }

    /// <summary>
    /// Clears the txtLog text 2.5 seconds after the coroutine is started.
    /// </summary>
    public IEnumerator DisablePanelDialog()
    {
        yield return new WaitForSeconds(2.5f);

        if (txtLog != null)
        {
            txtLog.text = string.Empty;
        }
    }


    /// <summary>
    /// Hides the loading panel and hands over to LoginListener on each connect, reconnects
    /// included.
    /// </summary>
    void OnConnected(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Conected !!!");
        GameManager.instance.loadingPanelNew.SetActive(false);
        // Every connect resumes a stored session.
        LoginListener();
    }

    void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Disconnected !!!");
    }

    /// <summary>
    /// Reply to btnNhapTen. On status 0 it stores gold and diamond and enters the logged-in state
    /// as the login handlers do, writing LogInStatus 1 so the next connect resumes the session;
    /// otherwise the server message is shown and the nickname panel stays open for another try.
    /// </summary>
    void OnRegisterNickname(Socket socket, Packet packet, params object[] args)
    {
        GameManager.instance.loadingPanelNew.SetActive(false);
        var jsonResult = JSON.Parse(packet.ToString());
        int status = jsonResult[1]["status"].AsInt;

        if (status == 0)
        {
            JSONNode jsonUser = jsonResult[1]["userInfo"];
            PlayerPrefs.SetString("gold", (string)jsonUser["gold"]);
            PlayerPrefs.SetString("diamond", (string)jsonUser["diamond"]);
            panelNhapTen.SetActive(false);
            isLogin = true;
            panelNotLogin.SetActive(false);
            panelUserLogin.SetActive(true);
            panelAllLogin.SetActive(false);
            GameManager.instance.allGamePlayParent.SetActive(true);
			GameManager.instance.allGamePlayTaiXiu.SetActive(true);
            GameManager.instance.updateData();
            PlayerPrefs.SetInt("LogInStatus", 1);
            txtMatKhau.text = string.Empty;
            GameManager.instance.loadingPanelNew.SetActive(false);
        }
        else
        {
            ProfileUser.Instance.showAlertInfomationPanel(jsonResult[1]["message"]);
        }
    }

    void OnEcho(Socket socket, Packet packet, params object[] args)
    {

        Debug.Log("Echo !!!");
    }

    void OnError(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Error !!!");
    }

    /// <summary>
    /// Reply to btnLogInNormal. On success it stores the token and profile, sets the VIP and rank
    /// display and then either asks for a nickname or opens the game; on failure it returns to the
    /// logged-out screens, shows the server message and may load a captcha image.
    /// </summary>
    void OnLogIn(Socket socket, Packet packet, params object[] args)
    {
        var jsonResult = JSON.Parse(packet.ToString());
        _statusLogin = jsonResult[1]["status"].AsInt;

        Utils.showLog("login status: " + _statusLogin);
        GameManager.instance.loadingPanelNew.SetActive(false);
        isClickLogin = false;
        if (_statusLogin == 0)
        {
            JSONNode jsonUser = jsonResult[1]["userInfo"];
            JSONNode jsonAppConfig = jsonResult[1]["appConfig"];

            PlayerPrefs.SetString("token", (string)jsonUser["token"]);

            string nickname = (string)jsonUser["nickname"];
            // The same userId node is stored here as an int and passed to setInfo below as a
            // string.
            PlayerPrefs.SetInt("userId", jsonUser["userId"].AsInt);

            ProfileUser.Instance.setInfo(
                (string)jsonUser["nickname"],
                (string)jsonUser["userId"],
                (string)jsonUser["token"],
                jsonUser["gold"].AsLong,
                jsonUser["diamond"].AsLong,
                jsonUser["userType"].AsInt,
                jsonUser["auth"].AsInt
            );
            PlayerPrefs.SetString("gold", (string)jsonUser["gold"]);
            PlayerPrefs.SetString("phone", (string)jsonUser["phone"]);
            PlayerPrefs.SetString("diamond", (string)jsonUser["diamond"]);
            PlayerPrefs.SetString("diamondSafe", (string)jsonUser["diamondSafe"]);
            PlayerPrefs.SetString("name", (string)jsonUser["nickname"]);

            PlayerPrefs.SetString("fanPageLink", (string)jsonAppConfig["fanPageLink"]);
            PlayerPrefs.SetString("messageLink", (string)jsonAppConfig["messageLink"]);
            PlayerPrefs.SetString("phoneNumber", (string)jsonAppConfig["phoneNumber"]);
            PlayerPrefs.SetInt("isShowAgency", jsonAppConfig["isShowAgency"].AsInt);
            PlayerPrefs.SetInt("version", jsonAppConfig["version"].AsInt);
            PlayerPrefs.SetInt("auth", jsonUser["auth"].AsInt);

            // The VIP label depends on the stored "usertype" pref, not on this reply: 1 shows "Vip
            // 1", 2 shows "Vip 2", and any other value, including a missing key read as 0, hides
            // the label and shows the rank image.
            if (PlayerPrefs.GetInt("usertype") == 1)
            {
                ProfileUser.Instance.txtUserType.text = "Vip 1";
                ProfileUser.Instance.imgRankUser.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("usertype") == 2)
            {
                ProfileUser.Instance.txtUserType.text = "Vip 2";
                ProfileUser.Instance.imgRankUser.SetActive(false);
            }
            else
            {
                ProfileUser.Instance.txtUserType.gameObject.SetActive(false);
                ProfileUser.Instance.imgRankUser.SetActive(true);
            }
            // The spin count is written to WheelManager before the label is built from it, e.g. 3
            // spins shows "3 Lượt".
            int vipLevel = jsonUser["vipLevel"].AsInt;
            WheelManager.instance.luckySpinLeft = jsonUser["luckySpinLeft"].AsInt;
            GameManager.instance.txtTotalLuckWheel.text = WheelManager.instance.luckySpinLeft + " Lượt";
            float vipPoint = jsonUser["vipPoint"].AsFloat;
            float nextVipPoint = jsonUser["nextVipPoint"].AsFloat;

            // Floors the bonus and converts it to int and back, so 12.7 becomes 12 and the label
            // shows "12 VP"; a value outside the int range makes Convert.ToInt32 throw.
            float bonusVipPoint = System.Convert.ToInt32(System.Math.Floor(jsonUser["vipPointBonus"].AsFloat));

            // vipLevel indexes the sprite lists directly. Level 4 is treated as the top one, with
            // no next-rank image; below it, level n also reads index n + 1, so level 2 uses
            // sprites 2 and 3.
            ProfileUser.Instance.imgRankCurrent.transform.GetComponent<Image>().sprite = ProfileUser.Instance.listImgRank[vipLevel];
            if (vipLevel != 4)
            {
                ProfileUser.Instance.imgRankNext.SetActive(true);
                ProfileUser.Instance.imgRankNext.transform.GetComponent<Image>().sprite = ProfileUser.Instance.listImgRank[vipLevel + 1];
            }
            else
            {
                ProfileUser.Instance.imgRankNext.SetActive(false);
            }
            ProfileUser.Instance.imgRankCurrentText.transform.GetComponent<Image>().sprite = ProfileUser.Instance.listTxtImgRank[vipLevel];
            ProfileUser.Instance.imgRankUser.transform.GetComponent<Image>().sprite = ProfileUser.Instance.listTxtImgRank[vipLevel];
            ProfileUser.Instance.txtPointBonus.text = bonusVipPoint + " VP";


            // Both ProfileUser calls receive the values just read from userInfo, the bonus already
            // floored.
            ProfileUser.Instance.convertSuBonusVipPoint(bonusVipPoint, vipLevel);

            ProfileUser.Instance.CalculateVipPoint(vipPoint, nextVipPoint);
            DoProgress.instance.getInfomationDuDay();

            // A null nickname or one made of a single space means none is chosen yet: the nickname
            // panel opens, and LogInStatus is not set to 1 until OnRegisterNickname succeeds.
            if (nickname == null || nickname == " ")
            {
                //show panel
                if (panelNhapTen != null)
                {
                    panelNhapTen.SetActive(true);
                }
            }
            else
            {
                isLogin = true;
                panelNotLogin.SetActive(false);
                panelUserLogin.SetActive(true);
                panelAllLogin.SetActive(false);
                GameManager.instance.allGamePlayParent.SetActive(true);
                GameManager.instance.allGamePlayTaiXiu.SetActive(true);
                GameManager.instance.updateData();

                // From here on, a connect makes CheckLogIn send the stored token.
                PlayerPrefs.SetInt("LogInStatus", 1);
                txtMatKhau.text = string.Empty;
                GameManager.instance.loadingPanelNew.SetActive(false);
            }
        }
        else
        {
            // Failed login: the logged-out screens return and the password is cleared; the alert
            // is shown only when txtLog is assigned.
            isLogin = false;
            panelNotLogin.SetActive(true);
            panelUserLogin.SetActive(false);
            GameManager.instance.allGamePlayParent.SetActive(false);
            GameManager.instance.allGamePlayTaiXiu.SetActive(false);
            if (txtLog != null)
            {
                txtMatKhau.text = string.Empty;
                ProfileUser.Instance.showAlertInfomationPanel(jsonResult[1]["message"]);
            }
            // When the reply carries captchaImageUrl, the image is shown and downloaded by
            // LoadCapchaImg; the user's answer goes out with the next btnLogInNormal as
            // captchaPassword.
            if (imgCapcha != null && jsonResult[1]["captchaImageUrl"] != null)
            {
                if (jsonResult[1]["captchaImageUrl"] != null)
                {

                    imgCapcha.gameObject.SetActive(true);
                    StartCoroutine(LoadCapchaImg((string)jsonResult[1]["captchaImageUrl"], imgCapcha));
                }
                else
                {
                    imgCapcha.gameObject.SetActive(false);
                }
            }
        }
        // Runs after both outcomes, so the money display is refreshed even after a failed login.
        GameManager.instance.updateMoney();
    }

    /// <summary>
    /// Reply to the token sent by CheckLogIn. The success branch matches OnLogIn, except that
    /// "phoneNumber" is taken from the user's phone, not from appConfig, and isClickLogin is left
    /// as it is; the failure branch shows no message.
    /// </summary>
    void OnLogInToken(Socket socket, Packet packet, params object[] args)
    {
        var jsonResult = JSON.Parse(packet.ToString());
        _statusLogin = jsonResult[1]["status"].AsInt;
        Utils.showLog("login token status: " + _statusLogin);
        GameManager.instance.loadingPanelNew.SetActive(false);
        if (_statusLogin == 0)
        {
            JSONNode jsonUser = jsonResult[1]["userInfo"];
            JSONNode jsonAppConfig = jsonResult[1]["appConfig"];

            PlayerPrefs.SetString("token", (string)jsonUser["token"]);

            string nickname = (string)jsonUser["nickname"];
            PlayerPrefs.SetInt("userId", jsonUser["userId"].AsInt);

            ProfileUser.Instance.setInfo(
                (string)jsonUser["nickname"],
                (string)jsonUser["userId"],
                (string)jsonUser["token"],
                jsonUser["gold"].AsLong,
                jsonUser["diamond"].AsLong,
                jsonUser["userType"].AsInt,
                jsonUser["auth"].AsInt
            );
            PlayerPrefs.SetString("gold", (string)jsonUser["gold"]);
            PlayerPrefs.SetString("phone", (string)jsonUser["phone"]);
            PlayerPrefs.SetString("diamond", (string)jsonUser["diamond"]);
            PlayerPrefs.SetString("diamondSafe", (string)jsonUser["diamondSafe"]);
            PlayerPrefs.SetString("name", (string)jsonUser["nickname"]);

            PlayerPrefs.SetString("fanPageLink", (string)jsonAppConfig["fanPageLink"]);
            PlayerPrefs.SetString("messageLink", (string)jsonAppConfig["messageLink"]);
            PlayerPrefs.SetString("phoneNumber", (string)jsonUser["phone"]);
            PlayerPrefs.SetInt("isShowAgency", jsonAppConfig["isShowAgency"].AsInt);
            PlayerPrefs.SetInt("version", jsonAppConfig["version"].AsInt);
            PlayerPrefs.SetInt("auth", jsonUser["auth"].AsInt);

            if (PlayerPrefs.GetInt("usertype") == 1)
            {
                ProfileUser.Instance.txtUserType.text = "Vip 1";
                ProfileUser.Instance.imgRankUser.SetActive(false);
            }
            else if (PlayerPrefs.GetInt("usertype") == 2)
            {
                ProfileUser.Instance.txtUserType.text = "Vip 2";
                ProfileUser.Instance.imgRankUser.SetActive(false);
            }
            else
            {
                ProfileUser.Instance.txtUserType.gameObject.SetActive(false);
                ProfileUser.Instance.imgRankUser.SetActive(true);
            }

            int vipLevel = jsonUser["vipLevel"].AsInt;
            float vipPoint = jsonUser["vipPoint"].AsFloat;
            float nextVipPoint = jsonUser["nextVipPoint"].AsFloat;
            float bonusVipPoint = System.Convert.ToInt32(System.Math.Floor(jsonUser["vipPointBonus"].AsFloat));

            WheelManager.instance.luckySpinLeft = jsonUser["luckySpinLeft"].AsInt;
            GameManager.instance.txtTotalLuckWheel.text = WheelManager.instance.luckySpinLeft + " Lượt";

            ProfileUser.Instance.imgRankCurrent.transform.GetComponent<Image>().sprite = ProfileUser.Instance.listImgRank[vipLevel];
            if (vipLevel != 4)
            {
                ProfileUser.Instance.imgRankNext.SetActive(true);
                ProfileUser.Instance.imgRankNext.transform.GetComponent<Image>().sprite = ProfileUser.Instance.listImgRank[vipLevel + 1];
            }
            else
            {
                ProfileUser.Instance.imgRankNext.SetActive(false);
            }
            ProfileUser.Instance.imgRankCurrentText.transform.GetComponent<Image>().sprite = ProfileUser.Instance.listTxtImgRank[vipLevel];
            ProfileUser.Instance.imgRankUser.transform.GetComponent<Image>().sprite = ProfileUser.Instance.listTxtImgRank[vipLevel];
            ProfileUser.Instance.txtPointBonus.text = bonusVipPoint + " VP";


            ProfileUser.Instance.convertSuBonusVipPoint(bonusVipPoint, vipLevel);

            ProfileUser.Instance.CalculateVipPoint(vipPoint, nextVipPoint);
            DoProgress.instance.getInfomationDuDay();

            if (nickname == null || nickname == " ")
            {
                //show panel
                if (panelNhapTen != null)
                {
                    panelNhapTen.SetActive(true);
                }
            }
            else
            {
                isLogin = true;
                panelNotLogin.SetActive(false);
                panelUserLogin.SetActive(true);
                panelAllLogin.SetActive(false);
                GameManager.instance.allGamePlayParent.SetActive(true);
                GameManager.instance.allGamePlayTaiXiu.SetActive(true);
                GameManager.instance.updateData();
                PlayerPrefs.SetInt("LogInStatus", 1);
                txtMatKhau.text = string.Empty;
                GameManager.instance.loadingPanelNew.SetActive(false);
            }
        }

        else
        {
            // Clearing the stored token means any later token login sends an empty string.
            PlayerPrefs.SetString("token", string.Empty);

            isLogin = false;
            panelNotLogin.SetActive(true);
            panelUserLogin.SetActive(false);
            GameManager.instance.allGamePlayParent.SetActive(false);
			GameManager.instance.allGamePlayTaiXiu.SetActive(false);
            if (txtLog != null)
            {
                txtMatKhau.text = string.Empty;
            }
            // Same captcha handling as in OnLogIn: the image is shown and loaded when the reply
            // carries a URL.
            if (imgCapcha != null && jsonResult[1]["captchaImageUrl"] != null)
            {
                if (jsonResult[1]["captchaImageUrl"] != null)
                {

                    imgCapcha.gameObject.SetActive(true);
                    StartCoroutine(LoadCapchaImg((string)jsonResult[1]["captchaImageUrl"], imgCapcha));
                }
                else
                {
                    imgCapcha.gameObject.SetActive(false);

                }

            }
        }
        GameManager.instance.updateMoney();
    }
    /// <summary>
    /// Reply to btnSuccess. Registration does not log the user in: on success the register panel
    /// closes, the login field gets the username saved in btnSuccess and the server message is
    /// shown; on failure the back button returns so the user can leave the form.
    /// </summary>
    void OnRegister(Socket socket, Packet packet, params object[] args)
    {
        var jsonResult = JSON.Parse(packet.ToString());
        int status = jsonResult[1]["status"].AsInt;
        GameManager.instance.loadingPanelNew.SetActive(false);
        isClickLogin = false;
        buttonBack.SetActive(false);
        if (status == 0)
        {
            if (panelRegister != null)
            {
                panelRegister.SetActive(false);
            }
            else
            {
                // Fallback lookup by name; Find returns only active objects.
                panelRegister = GameObject.Find("PanelRegister");
                panelRegister.SetActive(false);
            }

            if (txtTenDN != null)
            {
                txtTenDN.text = PlayerPrefs.GetString("username");
            }
            else
            {
                // Fallback lookup by the tag "txtTenDN", used when the reference is unassigned.
                txtTenDN = GameObject.FindGameObjectWithTag("txtTenDN").GetComponent<InputField>();
                txtTenDN.text = PlayerPrefs.GetString("username");
            }

            ProfileUser.Instance.showAlertInfomationPanel(jsonResult[1]["message"]);
        }
        else
        {
            if (buttonBack != null)
            {
                buttonBack.SetActive(true);
            }
            ProfileUser.Instance.showAlertInfomationPanel(jsonResult[1]["message"]);
        }
    }

    /// <summary>
    /// Hides the loading panel and asks the Graph API for the user's id and name, whatever the
    /// login result holds.
    /// </summary>
    private void AuthCallback(ILoginResult result)
    {
        GameManager.instance.loadingPanelNew.SetActive(false);
        FB.API("/me?fields=id,name", HttpMethod.GET, ProfileCallback);
    }

    /// <summary>
    /// Stores the Facebook id and name in PlayerPrefs only when the Graph request reports no error.
    /// </summary>
    void ProfileCallback(IResult result)
    {
        if (result.Error == null)
        {
            PlayerPrefs.SetString("fbId", result.ResultDictionary["id"].ToString());
            PlayerPrefs.SetString("fbName", result.ResultDictionary["name"].ToString());
        }
    }

    /// <summary>
    /// Shows the loading panel for one frame only, then resumes a stored session with its token.
    /// </summary>
    IEnumerator CheckLogIn()
    {
        GameManager.instance.loadingPanelNew.SetActive(true);
        yield return new WaitForEndOfFrame();
        GameManager.instance.loadingPanelNew.SetActive(false);
        // Only a stored status of 1 sends the saved token; the answer arrives in OnLogInToken.
        if (LoginStatus == 1)
        {
            Dictionary<string, object> msg = new Dictionary<string, object>();
            msg.Add("token", PlayerPrefs.GetString("token"));
            Managers.Instance.ClientSendEventToServer("login_token", msg);
        }
    }

    /// <summary>
    /// Opens the login form with the last username used, as saved by btnLogInNormal or btnSuccess.
    /// </summary>
    public void btnLogIn()
    {
        panelLogIn.SetActive(true);
        buttonBack.SetActive(true);
        if (txtTenDN != null)
        {
            txtTenDN.text = PlayerPrefs.GetString("username");
        }
    }

    public void btnLogInNormal()
    {
        // Both username and password must be non-empty. The request carries type "ACCOUNT", an
        // empty uid and token, the client version and device, plus the captcha answer when that
        // field exists.
        if (txtTenDN.text != null && txtTenDN.text != string.Empty && txtMatKhau.text != null && txtMatKhau.text != string.Empty)
        {
            isClickLogin = true;
            Dictionary<string, object> msg = new Dictionary<string, object>();
            msg.Add("userName", txtTenDN.text);
            // The username is saved before any reply, so even a failed attempt prefills the next
            // login form.
            PlayerPrefs.SetString("username", txtTenDN.text);
            msg.Add("password", txtMatKhau.text);
            msg.Add("type", "ACCOUNT");
            msg.Add("uid", string.Empty);
            msg.Add("token", string.Empty);
            msg.Add("version", Constant.VERSION);
            msg.Add("device", GameManager.instance.device);
            if (txtCapcha != null)
            {
                msg.Add("captchaPassword", txtCapcha.text);
            }

            Managers.Instance.ClientSendEventToServer("login", msg);
            // The loading panel stays up until OnLogIn hides it.
            GameManager.instance.loadingPanelNew.SetActive(true);
        }
        else
        {
            // Missing input clears the password and captcha and shows a local error; nothing is
            // sent.
            if (txtCapcha != null)
            {
                txtCapcha.text = string.Empty;
            }
            txtMatKhau.text = string.Empty;
            ProfileUser.Instance.showAlertInfomationPanel("Lỗi đăng nhập, mời bạn đăng nhập lại");
        }
    }

    /// <summary>
    /// Opens the register form with all three fields cleared.
    /// </summary>
    public void btnRegister()
    {
        txtTenDN_DK.text = string.Empty;
        txtMatKhau_DK.text = string.Empty;
        txtNhapLaiMK_DK.text = string.Empty;

        panelRegister.SetActive(true);
        buttonBack.SetActive(true);
    }

    public void btnSuccess()
    {
        // Only equality of the two password fields is checked here, so two empty fields also pass
        // and are sent.
        if (txtNhapLaiMK_DK.text == txtMatKhau_DK.text)
        {
            isClickRegister = true;
            Dictionary<string, object> msg = new Dictionary<string, object>();
            msg.Add("userName", txtTenDN_DK.text);
            msg.Add("password", txtMatKhau_DK.text);
            msg.Add("type", "ACCOUNT");
            Managers.Instance.ClientSendEventToServer("register", msg);
            // Saved before the reply so OnRegister can put this name into the login form.
            PlayerPrefs.SetString("username", txtTenDN_DK.text);
            GameManager.instance.loadingPanelNew.SetActive(true);
        }
        else
        {
            txtMatKhau_DK.text = string.Empty;
            txtNhapLaiMK_DK.text = string.Empty;

            ProfileUser.Instance.showAlertInfomationPanel("Xác nhận mật khẩu không khớp");
        }
    }

    /// <summary>
    /// UI entry point for Facebook login.
    /// </summary>
    public void btnLogInFacebook()
    {
        LogInFaceBook();
    }

    /// <summary>
    /// Shows the loading panel, which AuthCallback hides, then runs FBInitCallback at once or after
    /// FB.Init finishes.
    /// </summary>
    private void LogInFaceBook()
    {
        GameManager.instance.loadingPanelNew.SetActive(true);
        if (FB.IsInitialized)
        {
            FBInitCallback();
        }
        else
        {
            FB.Init(FBInitCallback, OnHideUnity);
        }
    }

    /// <summary>
    /// Closes both the login and register forms and clears txtLog when it is assigned.
    /// </summary>
    public void btnBack()
    {
        buttonBack.SetActive(false);
        panelRegister.SetActive(false);
        panelLogIn.SetActive(false);
        if (txtLog != null)
        {
            txtLog.text = string.Empty;
        }
    }

    public void btnNhapTen()
    {
        // Accepts 4 to 20 characters with no character from badChars: "ab" fails on length and
        // "abc.d" fails because '.' is listed. The name is stored in PlayerPrefs before the server
        // replies.
        if (tenNV.text != null && tenNV.text != string.Empty && tenNV.text.Length >= 4 && tenNV.text.Length <= 20 && tenNV.text.IndexOfAny(badChars) < 0)
        {
            Dictionary<string, object> msg = new Dictionary<string, object>();
            msg.Add("nickname", tenNV.text);
            Managers.Instance.ClientSendEventToServer("register_nickname", msg);
            PlayerPrefs.SetString("name", tenNV.text);
            GameManager.instance.loadingPanelNew.SetActive(true);
        }
        else
        {
            tenNV.text = string.Empty;
            // Rejected input clears the field and shows the rule in txtLogNhapTen; nothing is
            // sent.
            txtLogNhapTen.text = "Tên có độ dài 4-20 ký tự và không có ký tự đặc biệt";
        }
    }

    public void btnShowForgotPassword()
    {
        panelQuenMK.SetActive(true);
    }

    /// <summary>
    /// Resets the reset flow to step one and clears all four fields, so the next open starts fresh.
    /// </summary>
    public void hideForgotPassword()
    {
        quenMkStepOne.SetActive(true);
        quenMkStepTwo.SetActive(false);
        txtQuenMK_userName.text = string.Empty;
        txtNhapCode_QuenMK.text = string.Empty;
        txtNhapPass_QuenMK.text = string.Empty;
        txtNhapPass_QuenMK_NhapLai.text = string.Empty;

        panelQuenMK.SetActive(false);
    }

    /// <summary>
    /// Shows the loading panel before ForgotPassword, which hides it again itself when the username
    /// is empty.
    /// </summary>
    public void btnForgotPassword()
    {
        GameManager.instance.loadingPanelNew.SetActive(true);
        ForgotPassword();
    }

    void ForgotPassword()
    {
        // An empty username sends nothing; the loading panel is hidden again.
        if (txtQuenMK_userName != null && txtQuenMK_userName.text != string.Empty)
        {
            Dictionary<string, object> msg = new Dictionary<string, object>();
            msg.Add("userName", txtQuenMK_userName.text);
            Managers.Instance.ClientSendEventToServer("forgot_password", msg);
        }
        else
        {
            GameManager.instance.loadingPanelNew.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the loading panel first; EnterCodeForgotPassword hides it when the input is rejected,
    /// and the reply handler hides it otherwise.
    /// </summary>
    public void btnEnterCodeForgotPassword()
    {
        GameManager.instance.loadingPanelNew.SetActive(true);
        EnterCodeForgotPassword();
    }

    void EnterCodeForgotPassword()
    {
        // The code and both passwords must be non-empty and the two passwords equal; otherwise
        // the dialog text is shown and the loading panel hidden.
        if (txtNhapCode_QuenMK != null && txtNhapCode_QuenMK.text != string.Empty && txtNhapPass_QuenMK != null && txtNhapPass_QuenMK.text != string.Empty && txtNhapPass_QuenMK_NhapLai != null && txtNhapPass_QuenMK_NhapLai.text != string.Empty && txtNhapPass_QuenMK_NhapLai.text == txtNhapPass_QuenMK.text)
        {
            Dictionary<string, object> msg = new Dictionary<string, object>();
            // The username comes from the step-one field, which still holds it because fields are
            // cleared only in hideForgotPassword.
            msg.Add("userName", txtQuenMK_userName.text);
            msg.Add("code", txtNhapCode_QuenMK.text);
            msg.Add("password", txtNhapPass_QuenMK.text);
            Managers.Instance.ClientSendEventToServer("enter_code_forgot_password", msg);
        }
        else
        {
            GameManager.instance.loadingPanelNew.SetActive(false);
            if (panelDialog != null)
            {
                // Shows the dialog by moving it to the origin through ActiveObject.
                ActiveObject(panelDialog);
            }
            if (txtDiaLog != null)
            {
                txtDiaLog.text = "Mật khẩu không hợp lệ !";
            }
        }
    }

    /// <summary>
    /// Reply to ForgotPassword. Success moves to step two, where the code and new password are
    /// entered; failure shows the server message and stays on step one.
    /// </summary>
    void OnForgotPassword(Socket socket, Packet packet, params object[] args)
    {
        var jsonResult = JSON.Parse(packet.ToString());

        if (jsonResult != null)
        {
            int status = jsonResult[1]["status"].AsInt;
            GameManager.instance.loadingPanelNew.SetActive(false);

            if (status == 0)
            {
                quenMkStepOne.SetActive(false);
                quenMkStepTwo.SetActive(true);
                ProfileUser.Instance.showAlertInfomationPanel("Một mã OTP đã gửi tới số điện thoại của bạn");
            }
            else
            {
                ProfileUser.Instance.showAlertInfomationPanel(jsonResult[1]["message"]);
            }

        }
    }

    /// <summary>
    /// Reply to EnterCodeForgotPassword. Success shows a message and closes and resets the flow
    /// through hideForgotPassword; failure keeps step two open with the server message.
    /// </summary>
    void OnEnterCodeForgotPassword(Socket socket, Packet packet, params object[] args)
    {
        var jsonResult = JSON.Parse(packet.ToString());

        if (jsonResult != null)
        {
            int status = jsonResult[1]["status"].AsInt;
            GameManager.instance.loadingPanelNew.SetActive(false);

            if (status == 0)
            {
                ProfileUser.Instance.showAlertInfomationPanel("Đổi mật khẩu thành công");
                hideForgotPassword();
            }
            else
            {
                ProfileUser.Instance.showAlertInfomationPanel(jsonResult[1]["message"]);
            }
        }
    }

    /// <summary>
    /// Shows a panel by moving its RectTransform to the origin; the object's active state is
    /// unchanged.
    /// </summary>
    public void ActiveObject(GameObject _g)
    {
        _g.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Hides a panel by moving it to y = 3000 while it stays active.
    /// </summary>
    public void DeActiveObject(GameObject _g)
    {
        _g.GetComponent<RectTransform>().localPosition = new Vector3(0, 3000, 0);
    }

    /// <summary>
    /// Downloads the captcha image and makes a sprite covering the whole texture, with its pivot at
    /// the bottom-left corner (0, 0); the using declaration disposes the request when the coroutine
    /// ends.
    /// </summary>
    IEnumerator LoadCapchaImg(string _url, Image image)
    {
        using WWW www = new WWW(_url);
        yield return www;
        // Each read of www.texture makes a new texture, so it is read once.
        Texture2D texture = www.texture;
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
    }
}
