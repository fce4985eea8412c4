/*
 * Holds the shared client state for the Tai Xiu table and the Mini Poker, Mini Ba Cay, Cao Thap
 * and Bom Tan mini games, and routes server socket events to them. Start first calls checkPlaform,
 * which picks the web or mobile panel set, and then registers one handler per server event name
 * through Managers.Instance. Each handler parses the packet with SimpleJSON and reads the payload
 * at index 1. A status of 0 means success; any other status shows the server's message in
 * ProfileUser's alert panel. Successful replies are either drawn into UI rows at once or stored in
 * fields with a flag such as checkCardAnimMiniPoker set, and the frame code then animates the
 * result. The request methods send events with ClientSendEventToServer, and the matching reply
 * comes back to the handler that Start registered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using BestHTTP.SocketIO.Events;
using BestHTTP.SocketIO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;
using UnityEngine.UI;
using SimpleJSON;
using TMPro;

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake by the first GameManager that wakes. Other scripts reach the manager through
    /// it, and several methods here also go through instance instead of this.
    /// </summary>
    public static GameManager instance;

    [Header("Mini Bom Tan")]
    public bool _checktimer;
    public ScrollRect[] _scrollRectBonus;
    public ScrollRect[] _scrollRectItems;
    public float _timer;
    public int baseMoneyWin;
    public List<GameObject> bonusElement;
    public float currCountdownValueBonus;
    public float currCountdownValueItems;
    public List<GameObject> diamondElement;
    public List<int> indexResultMiniBomTanBonus;
    public List<int> indexResultMiniBomTanItems;
    public List<int> indexResultWinLines;
    /// <summary>
    /// Allocated with two entries by updateData, and null until updateData runs.
    /// </summary>
    public int[] indexScrollRectBonus;
    /// <summary>
    /// Allocated with three entries by updateData, and null until updateData runs.
    /// </summary>
    public int[] indexScrollRectItems;
    public bool lockUpdateMoney;
    public List<GameObject> lstPanelHistoryMiniBomTan;
    public List<GameObject> lstSprResutWinlLine;
    public List<int> moneyWinBomTan;
    /// <summary>
    /// Page counters here start at 1, the same first page that logicHideShowBtnNextBack treats as
    /// having no back button.
    /// </summary>
    public int pageBomTan = 1;
    public GameObject panelActionHisBomTan;
    public GameObject panelHisroryMiniBomTan;
    public GameObject prefabHisroryMiniBomTan;
    public Sprite[] sprBonus;
    public Sprite[] sprItems;
    public int totalBonusMoneyWin1;
    public int totalBonusMoneyWin2;
    public List<GameObject> txtMoneyWinBomTan;

    [Header("Core / singleton / platform")]
    public string device;
    public int Height;
    public bool isMobile;
    public UnityEngine.EventSystems.EventSystem system;
    public int Width;

    [Header("Server message ticker (MESSAGE_NOTIFY / displayCharacter)")]
    public List<string> _lstString;
    public bool checkMess;
    public bool checkMess1;
    public bool checkMessage;
    public int countOfList;
    public Text mess;
    public Text mess1;

    [Header("Tai Xiu - table, bets, dice, timer, result")]
    public GameObject animationDice;
    public GameObject[] BaAt;
    public GameObject bowl;
    public GameObject[] btnButton;
    public int countAt;
    public Text countTai;
    public Text countXiu;
    public GameObject cricleTaiXiu;
    public int currentDepositsTai;
    public int currentDepositsXiu;
    public int currentSectionId;
    public int dice1;
    public int dice2;
    public int dice3;
    public long firstDepositsTai;
    public long firstDepositsXiu;
    public int idSet;
    public GameObject imgMess;
    public int indexState;
    public bool isTai;
    public bool isXiu;
    public GameObject lightTai;
    public GameObject lightXiu;
    public GameObject nextTurn;
    public int oldState;
    public long put_DepositsTai1;
    public long put_DepositsTai2;
    public long put_DepositsXiu1;
    public long put_DepositsXiu2;
    public int result;
    public GameObject resultOfDice;
    public Text sectionId;
    public int stateTaiXiu;
    public GameObject sumResult;
    public GameObject TAI;
    public long timeLeft;
    public Text txtDepositsTai;
    public Text txtDepositsXiu;
    public Text txtMessTaiXiu;
    public Text txtResult;
    public TextMeshProUGUI txtSumTai;
    public TextMeshProUGUI txtSumXiu;
    public Text txtTime;
    public Text txtTimeNextTurn;
    public Text txtTimeTaiXiu;
    public TextMeshProUGUI txtTotalTai;
    public TextMeshProUGUI txtTotalXiu;
    public float valueCricleTaiXiu;
    public GameObject XIU;

    [Header("Mini Ba Cay (Mini3Cay)")]
    public long addMoneyMini3Cay;
    public GameObject[] allCardChildMini3Cay;
    public GameObject[] allCardInGameMini3Cay;
    /// <summary>
    /// Set true by MINI_BA_CAY_START once the cards, hand and money won are stored, so the card
    /// turn only starts on a complete result.
    /// </summary>
    public bool checkAutoRotateMini3Cay;
    public bool checkCardAnimMini3Cay;
    public bool checkTangToc3Cay;
    public GameObject contentHistoryMini3Cay;
    public GameObject imageArrow3Cay;
    public int indexResultMini3Cay;
    /// <summary>
    /// One server card index per card, sized to the reply's "cards" array and replaced on each
    /// start.
    /// </summary>
    public int[] lstResultIndexCardMini3Cay;
    public int pageHistoryGame3Cay;
    public GameObject panelActionHistory3Cay;
    public GameObject panelHitoryMini3Cay;
    public GameObject prefabHistoryMini3Cay;
    public int roomIDMini3Cay;
    public int roomTypeMini3Cay;
    public long sessionFakeMini3Cay;
    public float timeCheckCardAnimMini3Cay;
    public TextMeshProUGUI txtAddMoneyMini3Cay;
    public Text txtCongratulationMini3Cay;

    [Header("Mini Poker")]
    public long addMoneyMiniPoker;
    public GameObject[] allCardChildMiniPoker;
    public GameObject[] allCardInGameMiniPoker;
    public bool checkAutoRotateMiniPoker;
    /// <summary>
    /// Set true by MINI_POKER_START after lstResultIndexCard, indexResultMiniPoker and
    /// addMoneyMiniPoker are filled.
    /// </summary>
    public bool checkCardAnimMiniPoker;
    public bool checkTangtocPoker;
    public GameObject contentHistoryMiniPoker;
    public GameObject imageArrowMiniPoker;
    public int indexResultMiniPoker;
    /// <summary>
    /// Mini Poker card indices from the last mini_poker_start reply, one per card, in the order the
    /// server sent them.
    /// </summary>
    public int[] lstResultIndexCard;
    /// <summary>
    /// Entries 0, 1 and 2 stand for the bets 100, 1000 and 10000 in checkRenderEventMiniGame.
    /// checkFreeSpinMiniPoker shrinks them all to scale zero before showing the rooms in the reply.
    /// </summary>
    public GameObject[] lstRoomEventMiniPoker;
    public int pageHistoryMiniPoker;
    public GameObject panelActionHistoryMiniPoker;
    public GameObject panelEventMiniPoker;
    public GameObject panelFreeSpinMiniPoker;
    public GameObject panelHistoryMiniPoker;
    public GameObject panelWinMiniPoker;
    public GameObject prefabHistoryMiniPoker;
    /// <summary>
    /// Used as the room index into MoneyTopHu's miniPokerRoom[0] by updateHuMoneyMinpoker.
    /// </summary>
    public int roomIDMiniPoker;
    public int roomTypeMiniPoker;
    public float timeCheckCardAnim;
    public TextMeshProUGUI txtAddMoneyMiniPoker;
    public Text txtCongratulationMiniPoker;
    public Text txtFreeSpinMiniPoker;

    [Header("Lobby / general UI, loading, decorations")]
    public GameObject[] allGamePlay;
    public GameObject allGamePlayParent;
    public GameObject allGamePlayTaiXiu;
    public GameObject allMiniGame;
    public GameObject allPanelHelp;
    public GameObject btnEvent;
    public GameObject btnFanPageLink;
    public GameObject btnGiftCode;
    public GameObject btnMiniGame;
    public GameObject btnShop;
    public GameObject dotListGameOne;
    public GameObject dotListGameTwo;
    public GameObject imageLoadingData;
    public GameObject imageLoadingNew;
    public GameObject imgAniSpinWheel;
    public GameObject imgLightOne;
    public GameObject imgLightTwo;
    public bool isZoomMiniGame;
    public GameObject lightBtnTopHu;
    public string linkFanpage;
    public GameObject loadingData;
    public GameObject loadingPanelConnectNew;
    public GameObject loadingPanelNew;
    public GameObject[] lstTabEvent;
    public GameObject objectHelp;
    public GameObject panelHistoryKimCuong;
    public float rotationsPerMinute;
    public GameObject scrollListGame;
    public ScrollRect scrollReactListGame;
    public Text txtTotalLuckWheel;

    [Header("Mini Cao Thap")]
    public List<JSONNode> baiDaBiet;
    public GameObject btnPlayCaoThap;
    public bool checkCardAnimMiniCaoThap;
    public bool checkTimeCountDownCaoThap;
    public GameObject contentHistoryCapThap;
    public long depositsCaoThap;
    public GameObject imgCardDown;
    public GameObject imgCardUp;
    public int indexCardMiniCaoThap;
    /// <summary>
    /// updateData resets it to -1 and writes that value to PlayerPrefs under "indexChoice".
    /// </summary>
    public int indexChoice;
    /// <summary>
    /// Reset to -1 by updateData and overwritten by each successful turn result.
    /// </summary>
    public int indexResultMiniCaoThap;
    public GameObject itemHistoryCapThap;
    public List<GameObject> lstPanelHistoryMiniCaoThap;
    public long moneyCao;
    public long moneyThap;
    public int pageHistoryMiniCaoThap;
    public GameObject panelActionHistoryMiniCapThap;
    public GameObject panelHisroryMiniCaoThap;
    public GameObject prefabCardKnow;
    /// <summary>
    /// Stored by JoinRoomMiniCaoThap before the join request is sent, so the jackpot tween indexes
    /// the room just asked for.
    /// </summary>
    public int roomIDMiniCaoThap;
    public GameObject scrollViewCardKnow;
    public long sessionFakeCaoThap;
    public float timeCheckCardAnimMiniCaoThap;
    public float timeCountDownCaoThap;
    public Text txtMoneyBank;
    public Text txtMoneyCao;
    public Text txtMoneyThap;
    public Text txtNoHu;
    public Text txtTimeCountDownCaoThap;

    [Header("Tai Xiu - session details")]
    public Sprite[] bigFaceOfDice;
    public Image chiTietPhienDice1ImageView;
    public Image chiTietPhienDice2ImageView;
    public Image chiTietPhienDice3ImageView;
    public GameObject chiTietPhienPanel;
    public Text chiTietPhienSectionText;
    public GameObject chiTietPhienTaiContent;
    public Text chiTietPhienTaiDatText;
    public Text chiTietPhienTaiHoanText;
    public GameObject chiTietPhienTaiItem;
    public Text chiTietPhienTongText;
    public GameObject chiTietPhienXiuContent;
    public Text chiTietPhienXiuDatText;
    public Text chiTietPhienXiuHoanText;
    public GameObject chiTietPhienXiuItem;
    public GameObject imgLightTai;
    public GameObject imgLightXiu;
    /// <summary>
    /// While true, the Tai list's overscroll listener does not ask for another page.
    /// </summary>
    public bool isLoadDataTai;
    public bool isLoadDataXiu;
    /// <summary>
    /// Shared by the Tai and Xiu detail lists: a paging request clears it, and the next scroll
    /// event on either list sets it again.
    /// </summary>
    public bool isScroll;
    /// <summary>
    /// Current pages of the session detail lists. logicHideShowBtnNextBackSesstionTX compares them
    /// with the reply's totalPageTai and totalPageXiu.
    /// </summary>
    public int pageSesstionDetailTai = 1;
    public int pageSesstionDetailXiu = 1;
    public GameObject panelActionSesstionDetailTaiXiu;
    public ScrollRect scrollRectChiTietTai;
    public ScrollRect scrollRectChiTietXiu;
    public GameObject scrollViewChiTietTai;
    public GameObject scrollViewChiTietXiu;
    public int selectedSectionId;

    [Header("Panel Set Money (bet amount number buttons)")]
    public GameObject[] btnBigNumber;
    public GameObject[] btnGeneral;
    public GameObject[] btnSmallNumber;

    [Header("Tai Xiu - top winners and win/lose streak event")]
    public GameObject btnDuDay;
    public GameObject contentEventXH;
    /// <summary>
    /// The four streak counters come from get_my_du_day and are set back to 0 when that reply
    /// fails.
    /// </summary>
    public long dayMaxThang;
    public long dayMaxThua;
    public long dayThang;
    public long dayThua;
    public Sprite[] imgTop;
    /// <summary>
    /// Stays false until the first successful get_my_du_day, so updateMyDuDay runs only for that
    /// first reply.
    /// </summary>
    public bool isFirstLoad;
    public GameObject itemDuDayTaiXiu;
    public GameObject topTaiXiuContent;
    public GameObject topTaiXiuItem;
    public GameObject topTaiXiuPanel;
    public Text txtLoseDuDay;
    public Text txtLoseMaxDuDay;
    public Text txtWinDuDay;
    public Text txtWinMaxDuDay;

    [Header("Tai Xiu - result history / road charts")]
    public GameObject btnSoiCau;
    public List<GameObject> col;
    public GameObject contentSoiCau;
    public Text countSoiCauTai;
    public Text countSoiCauXiu;
    public Text countTaiSoiCauText;
    public Text countXiuSoiCauText;
    /// <summary>
    /// Replaced by empty dictionaries on every updateData call.
    /// </summary>
    public Dictionary<int, List<int>> dts;
    public Dictionary<int, List<int>> dtsIndex;
    public Sprite[] imgDayKq;
    public bool isFirst = true;
    public bool isShowCauTo;
    public GameObject itemTaiSoiCau;
    public GameObject itemXiuSoiCau;
    public JSONNode jSONNode;
    public GameObject panelActiveHistoryTaiXiu;
    public GameObject panelSoiCau22;
    public GameObject scrollResultHistory;
    public GameObject soiCauContent;
    public GameObject soiCauItem;
    public GameObject soiCauItemLast;
    private Dictionary<int, TaiXiuResult> taiXiuResultDic;
    public Text titleSoiCauText;

    [Header("Tai Xiu - chat")]
    public GameObject content;
    /// <summary>
    /// Seconds still left before the next chat message, shown in sendChat's wait message.
    /// </summary>
    public float countdownValueTime;
    public InputField inputChat;
    public GameObject inputField;
    public bool isFocusedChat;
    /// <summary>
    /// True while a message may be sent. sendChat clears it, and StartCountdownChat sets it again
    /// when its count reaches 0.
    /// </summary>
    public bool statusChat = true;

    [Header("Profile, user money and alert/dialog panels")]
    public Text currentDiamond;
    /// <summary>
    /// Balance read from the "diamond" PlayerPrefs string in updateData, and replaced from the
    /// server by CONVERT_MONEY.
    /// </summary>
    public long gold;
    public GameObject panelActionPanelUser;
    public GameObject panelAlertInformation;
    public GameObject panelContentAlertInformation;
    public GameObject panelDialogTranferMoney;
    public Text txtContentAlertInfo;
    public Text txtDialogTranferMoney;
    public Text txtGold;
    public GameObject typeCharacter;

    [Header("Jackpot money labels and updates")]
    public long huMoneyBaCay;
    public long huMoneyMiniPoker;
    public long moneyCaoThap;
    public TextMeshProUGUI txtMoneyMini3Cay;
    public TextMeshProUGUI txtQuyThuong;
    public TextMeshProUGUI txtQuyThuongCaoThap;
    /// <summary>
    /// 1 when the winners list opens in the lobby panel (getTopTrungHuGame), 2 when it is shown
    /// inside a game (getTopTrungHuInGame).
    /// </summary>
    public int typeShowNoHuList;

    [Header("Card sprites shared by Mini Poker / Mini Ba Cay / Cao Thap")]
    public Sprite[] lstCard;

    /// <summary>
    /// Only the first GameManager to wake sets instance. A later one leaves instance pointing at
    /// the first and is not destroyed here.
    /// </summary>
    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    /// <summary>
    /// checkPlaform runs before any listener is registered, so every handler already sees the web
    /// or mobile panels it should fill.
    /// </summary>
    private void Start() {
        checkPlaform();

        // Keeps the player running when its window loses focus, so socket events are still handled
        // in the background.
        if (!Application.runInBackground) {
            Application.runInBackground = true;
        }
        // Reads the stored server version against VERSION; below it, the user money panel stays
        // hidden.
        if (!_isShowGold()) {
            instance.panelActionPanelUser.SetActive(false);
        }
        // The connecting panel is shown before the listeners and the connection events are
        // registered.
        loadingPanelConnectNew.SetActive(true);
        // Each call binds a server event name to the handler that receives its socket, packet and
        // args. The name strings must match the server's event names exactly.
        Managers.Instance.ClientListenEventFromServer("tai_xiu_join_or_create_room", TAI_XIU_JOIN_OR_CREATE_ROOM);
        Managers.Instance.ClientListenEventFromServer("tai_xiu_result_notify", TAI_XIU_RESULT_NOTIFY);
        Managers.Instance.ClientListenEventFromServer("tai_xiu_update_notify", TAI_XIU_UPDATE_NOTIFY);
        Managers.Instance.ClientListenEventFromServer("tai_xiu_history", TAI_XIU_HISTORY);
        Managers.Instance.ClientListenEventFromServer("tai_xiu_put", TAI_XIU_PUT);
        Managers.Instance.ClientListenEventFromServer("update_money", UPDATE_MONEY);
        Managers.Instance.ClientListenEventFromServer("tai_xiu_play_history", TAI_XIU_PLAY_HISTORY);
        Managers.Instance.ClientListenEventFromServer("tai_xiu_send_chat_notify", TAI_XIU_SEND_CHAT_NOTIFY);
        Managers.Instance.ClientListenEventFromServer("convert_money", CONVERT_MONEY);
        Managers.Instance.ClientListenEventFromServer("tai_xiu_switch_room", TAI_XIU_SWITCH_ROOM);
        Managers.Instance.ClientListenEventFromServer("tai_xiu_leave_room", TAI_XIU_LEAVE_ROOM);
        Managers.Instance.ClientListenEventFromServer("get_list_agency", GET_LIST_AGENCY);
        Managers.Instance.ClientListenEventFromServer("change_user_type", CHANGE_USER_TYPE);
        Managers.Instance.ClientListenEventFromServer("app_config", APP_CONFIG);
        Managers.Instance.ClientListenEventFromServer("tai_xiu_result_history", TAI_XIU_RESULT_HISTORY);
        Managers.Instance.ClientListenEventFromServer("mini_poker_start", MINI_POKER_START);
        Managers.Instance.ClientListenEventFromServer("mini_poker_play_history", MINI_POKER_PLAY_HISTORY);
        Managers.Instance.ClientListenEventFromServer("mini_ba_cay_start", MINI_BA_CAY_START);
        Managers.Instance.ClientListenEventFromServer("mini_ba_cay_play_history", MINI_BA_CAY_PLAY_HISTORY);
        Managers.Instance.ClientListenEventFromServer("mini_cao_thap_start", MINI_CAO_THAP_START);
        Managers.Instance.ClientListenEventFromServer("mini_cao_thap_new_turn", MINI_CAO_THAP_NEW_TURN);
        Managers.Instance.ClientListenEventFromServer("mini_cao_thap_choice", MINI_CAO_THAP_CHOICE);
        Managers.Instance.ClientListenEventFromServer("mini_cao_thap_turn_result", MINI_CAO_THAP_TURN_RESULT);
        Managers.Instance.ClientListenEventFromServer("mini_cao_thap_play_history", MINI_CAO_THAP_PLAY_HISTORY);


        Managers.Instance.ClientListenEventFromServer("mini_bom_tan_start", MINI_BOM_TAN_START);
        Managers.Instance.ClientListenEventFromServer("mini_bom_tan_play_history", MINI_BOM_TAN_PLAY_HISTORY);

        
        // The server's dialog_message_notify event is handled by SYSTEM_MAINTENANCE_NOTIFY; the
        // names differ.
        Managers.Instance.ClientListenEventFromServer("dialog_message_notify", SYSTEM_MAINTENANCE_NOTIFY);
        Managers.Instance.ClientListenEventFromServer("message_notify", MESSAGE_NOTIFY);


        Managers.Instance.ClientListenEventFromServer("tai_xiu_top", tai_xiu_top);
        Managers.Instance.ClientListenEventFromServer("tai_xiu_get_details_section", tai_xiu_get_details_section);


        // The slot start and log events for the two slot games share names, so the handlers below
        // dispatch on the payload's gameType.
        Managers.Instance.ClientListenEventFromServer("slot35_start", listen_data_game_slot35);
        Managers.Instance.ClientListenEventFromServer("get_slot35_log", listen_data_game_slot35_logs);

        // The free spin reply goes to the game named by DoProgress.instance.typeGameGetFreeSpin,
        // not by a field in the payload.
        Managers.Instance.ClientListenEventFromServer("slot35_get_free_spin", slot35_get_free_spin);
        Managers.Instance.ClientListenEventFromServer("lucky_spin_start", lucky_spin_start);


        Managers.Instance.ClientListenEventFromServer("get_my_du_day", get_my_du_day);
        Managers.Instance.ClientListenEventFromServer("get_top_du_day", get_top_du_day);
        Managers.Instance.ClientListenEventFromServer("get_app_config", get_app_config);
        // The connection events are registered last, after all game handlers, on the same Managers
        // channel.
        Managers.Instance.ClientListenEventFromServer("connect", OnConnected);
        Managers.Instance.ClientListenEventFromServer("disconnect", OnServerDisconnect);
        Managers.Instance.ClientListenEventFromServer("error", OnError);
        

        // Caches the scene's current EventSystem for later focus handling.
        system = EventSystem.current;
        // Initialises push notifications with the app id and routes opened notifications to
        // HandleNotificationOpened.
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
        .HandleNotificationOpened(HandleNotificationOpened)
        .EndInit();
        // Notifications that arrive while the app is in focus are still shown as notifications.
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }

    /// <summary>
    /// The fan page button is shown only when status is 0 and the config carries a fanPageLink; in
    /// every other case it is hidden. A key missing from the payload compares equal to null in
    /// SimpleJSON, which is what the inner check relies on.
    /// </summary>
    private void get_app_config(BestHTTP.SocketIO.Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        Utils.showLog(res[1].ToString());
        if (res[1]["status"].AsInt == 0) {
            btnFanPageLink.SetActive(true);
            if (res[1]["appConfig"]["fanPageLink"] != null) {
                linkFanpage = res[1]["appConfig"]["fanPageLink"];
            } else {
                btnFanPageLink.SetActive(false);
            }

        } else {
            btnFanPageLink.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the four streak counters from txWinLose. Repeated replies update the numbers, but only
    /// the first successful reply redraws them through updateMyDuDay.
    /// </summary>
    private void get_my_du_day(BestHTTP.SocketIO.Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        Utils.showLog(res[1].ToString());
        if (res[1]["status"].AsInt == 0) {
            dayThua = res[1]["txWinLose"]["lose"].AsLong;
            dayThang = res[1]["txWinLose"]["win"].AsLong;
            dayMaxThang = res[1]["txWinLose"]["maxWin"].AsLong;
            dayMaxThua = res[1]["txWinLose"]["maxLose"].AsLong;
            if(!isFirstLoad){
                updateMyDuDay();
                isFirstLoad = true;
            }
            
        } else {
            dayThua = 0;
            dayThang = 0;
            dayMaxThang = 0;
            dayMaxThua = 0;
        }
        
    }

    /// <summary>
    /// The loading overlay is hidden and the old rows are cleared before the payload is checked. An
    /// empty or missing reply therefore leaves an empty table instead of stale rows.
    /// </summary>
    private void get_top_du_day(BestHTTP.SocketIO.Socket socket, Packet packet, params object[] args) {

        instance.loadingData.SetActive(false);
        JSONNode res = JSON.Parse(packet.ToString());
        Utils.showLog(res[1].ToString());
        UIManager.instance._ClearContent(contentEventXH);

        if (res == null) {
            return;
        }
        if (res[1]["duDayTops"].Count == 0) {
            return;
        }
        
        // The outer loop runs exactly once. Each duDayTops entry becomes one row in
        // contentEventXH, numbered from 1.
        for (int j = 0; j < 1; j++) {
            for (int i = 0; i < res[1]["duDayTops"].Count; i++) {
               
                GameObject item = Instantiate(itemDuDayTaiXiu);
                item.transform.SetParent(contentEventXH.transform);
                item.transform.localScale = Vector3.one;
                Vector3 pos = item.transform.localPosition;
                // Rows alternate background colour by index: even indices such as 0 (rank 1) get
                // (4,31,57) and odd ones (3,23,43).
                if (i % 2 != 0) {
                    item.GetComponent<Image>().color = new Color32(3, 23, 43, 255);
                } else {
                    item.GetComponent<Image>().color = new Color32(4, 31, 57, 255);
                }
                 // Keeps the x and y left by parenting and only forces z to 0, so the row lies
                 // flat in the canvas.
                 item.transform.localPosition = new Vector3(pos.x, pos.y, 0);             
                item.transform.Find("STT").GetComponent<Text>().text = (i + 1) + "";
                // The money is formatted through _toPrettyString as a long, while Day and NAME are
                // copied as raw strings.
                item.transform.Find("money").GetComponent<Text>().text = instance._toPrettyString(res[1]["duDayTops"][i]["money"].AsLong);
                item.transform.Find("Day").GetComponent<Text>().text = res[1]["duDayTops"][i]["value"];
                item.transform.Find("NAME").GetComponent<Text>().text = res[1]["duDayTops"][i]["nickname"];
                
            }
        }
    }

    /// <summary>
    /// Free spin info goes to the game that asked for it: Su Club, Mini Poker, Ky Bang Ha or Mini
    /// Kim Cuong. Any other typeGameGetFreeSpin value drops the reply after logging it.
    /// </summary>
    private void slot35_get_free_spin(BestHTTP.SocketIO.Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        Debug.Log(res[1]);
        if (DoProgress.instance.typeGameGetFreeSpin == Constant.GAME_TYPE_SU_CLUB) {
            QuangLacManager.instance.slot35_get_free_spin(socket, packet, args);
        } else if (DoProgress.instance.typeGameGetFreeSpin == Constant.GAME_TYPE_MINI_POKER) {
            checkFreeSpinMiniPoker(socket, packet, args);
        } else if (DoProgress.instance.typeGameGetFreeSpin == Constant.GAME_TYPE_KY_BANG_HA) {
            SlotMachine3x5Manager.Instance.slot35_get_free_spin(socket, packet, args);
        } else if (DoProgress.instance.typeGameGetFreeSpin == Constant.GAME_TYPE_MINI_KIM_CUONG) {
            KimCuongManager.instance.slot35_get_free_spin(socket, packet, args);
        }

    }

    /// <summary>
    /// Every event room is hidden first, so rooms missing from jackpotEventInfos stay hidden, and a
    /// failed status leaves all of them hidden too. The free spin panel shows only for a count
    /// above 0; otherwise it hides with the label set to 0.
    /// </summary>
    public void checkFreeSpinMiniPoker(BestHTTP.SocketIO.Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());

        for (int i = 0; i < lstRoomEventMiniPoker.Length; i++) {
            lstRoomEventMiniPoker[i].transform.localScale = new Vector3(0f, 0f, 0f);
        }

        if (res[1]["status"].AsInt == 0) {
            if (res[1]["freeSpin"] != null) {
                int totalFreeSpin = res[1]["freeSpin"]["count"].AsInt;
                if (totalFreeSpin > 0) {
                    panelFreeSpinMiniPoker.gameObject.SetActive(true);
                    txtFreeSpinMiniPoker.text = totalFreeSpin + "";
                } else {
                    panelFreeSpinMiniPoker.gameObject.SetActive(false);
                    txtFreeSpinMiniPoker.text = 0 + "";
                }

            } else {
                panelFreeSpinMiniPoker.gameObject.SetActive(false);
                txtFreeSpinMiniPoker.text = 0 + "";
            }

            // Only a present jackpotEventInfos array opens the event panel and fills its rooms.
            if (res[1]["jackpotEventInfos"] != null) {
                panelEventMiniPoker.SetActive(true);
                checkRenderEventMiniGame(res[1]["jackpotEventInfos"], lstRoomEventMiniPoker);
            } else {
                panelEventMiniPoker.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Maps each event entry to a room by bet: 100 to listRoom[0], 1000 to [1] and 10000 to [2].
    /// Entries with other bets are skipped, and listRoom must hold at least three entries. Each
    /// matched room is scaled back to 1.
    /// </summary>
    public void checkRenderEventMiniGame(JSONNode res, GameObject[] listRoom) {

        for (int i = 0; i < res.Count; i++) {
            JSONNode info = res[i];

            if (info["bet"].AsInt == 100) { 
                Debug.Log(info["bet"].AsInt);
                listRoom[0].transform.localScale = new Vector3(1f, 1f, 1f);
                // isJackpotEvent 1 shows child 0, a TextMeshPro label holding the jackpot read as
                // an int. Otherwise child 1 shows a coloured line; for example multiplier 2 and
                // nextEvent 5 give "X2 sau 5 hũ" with the colour tags around each number.
                if (info["isJackpotEvent"].AsInt == 1) {
                    listRoom[0].transform.GetChild(0).GetComponent<TextMeshProUGUI>().SetText(instance._toPrettyString(info["jackpot"].AsInt));
                    listRoom[0].transform.GetChild(0).gameObject.SetActive(true);
                    listRoom[0].transform.GetChild(1).gameObject.SetActive(false);
                    
                } else {
                    
                    listRoom[0].transform.GetChild(0).gameObject.SetActive(false);
                    listRoom[0].transform.GetChild(1).gameObject.SetActive(true);
                    listRoom[0].transform.GetChild(1).GetComponent<Text>().text =
                    "<color=#ffcc00>X" + info["multiplier"] + "</color> sau <color=#96FF00>" + info["nextEvent"] + "</color> hũ";
                }
            }else  if (info["bet"].AsInt == 1000) { 
                listRoom[1].transform.localScale = new Vector3(1f, 1f, 1f);
                if (info["isJackpotEvent"].AsInt == 1) {
                    listRoom[1].transform.GetChild(0).GetComponent<TextMeshProUGUI>().SetText(instance._toPrettyString(info["jackpot"].AsInt));
                    listRoom[1].transform.GetChild(0).gameObject.SetActive(true);
                    listRoom[1].transform.GetChild(1).gameObject.SetActive(false);
                    
                } else {
                    
                    listRoom[1].transform.GetChild(0).gameObject.SetActive(false);
                    listRoom[1].transform.GetChild(1).gameObject.SetActive(true);
                    listRoom[1].transform.GetChild(1).GetComponent<Text>().text =
                    "<color=#ffcc00>X" + info["multiplier"] + "</color> sau <color=#96FF00>" + info["nextEvent"] + "</color> hũ";
                }
            }else  if (info["bet"].AsInt == 10000) { 
                listRoom[2].transform.localScale = new Vector3(1f, 1f, 1f);
                if (info["isJackpotEvent"].AsInt == 1) {
                    listRoom[2].transform.GetChild(0).GetComponent<TextMeshProUGUI>().SetText(instance._toPrettyString(info["jackpot"].AsInt));
                    listRoom[2].transform.GetChild(0).gameObject.SetActive(true);
                    listRoom[2].transform.GetChild(1).gameObject.SetActive(false);
                    
                } else {
                    
                    listRoom[2].transform.GetChild(0).gameObject.SetActive(false);
                    listRoom[2].transform.GetChild(1).gameObject.SetActive(true);
                    listRoom[2].transform.GetChild(1).GetComponent<Text>().text =
                    "<color=#ffcc00>X" + info["multiplier"] + "</color> sau <color=#96FF00>" + info["nextEvent"] + "</color> hũ";
                }
            }
        }

    }

    /// <summary>
    /// Forwards the whole packet to WheelManager, which parses it itself.
    /// </summary>
    private void lucky_spin_start(BestHTTP.SocketIO.Socket socket, Packet packet, params object[] args) {
        WheelManager.instance.lucky_spin_start(socket, packet, args);
    }



    /// <summary>
    /// Start replies for both slot games arrive on slot35_start and are routed by gameType; any
    /// other gameType is logged and ignored.
    /// </summary>
    private void listen_data_game_slot35(BestHTTP.SocketIO.Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        Utils.showLog(res[1].ToString());
        int typeGame = res[1]["gameType"].AsInt;
        if (typeGame == Constant.GAME_TYPE_KY_BANG_HA) {
            SlotMachine3x5Manager.Instance.OnTamQuocStart(socket, packet, args);
        } else if (typeGame == Constant.GAME_TYPE_SU_CLUB) {
            QuangLacManager.instance.OnQuangLacStart(socket, packet, args);
        }
    }

    /// <summary>
    /// History replies use the same gameType routing as the start replies.
    /// </summary>
    private void listen_data_game_slot35_logs(BestHTTP.SocketIO.Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        Utils.showLog(res[1].ToString());
        int typeGame = res[1]["gameType"].AsInt;
        if (typeGame == Constant.GAME_TYPE_KY_BANG_HA) {
            SlotMachine3x5Manager.Instance.OnTamQuocPlayHistory(socket, packet, args);
        } else if (typeGame == Constant.GAME_TYPE_SU_CLUB) {
            QuangLacManager.instance.OnQuangLacHistory(socket, packet, args);
        }
    }


    /// <summary>
    /// Asks for the first page of 50 jackpot winners for the given service. The lobby panel opens
    /// at once, before the reply arrives.
    /// </summary>
    public void getTopTrungHuGame(int service) {
        typeShowNoHuList = 1;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("service", service);
        data.Add("page", 1);
        data.Add("pageSize", 50);
        Managers.Instance.ClientSendEventToServer("get_no_hu_list", data);
        MoneyTopHu.instance.topHuListPanel.SetActive(true);

    }

    // One game's winners in its own panel: MoneyTopHu.get_no_hu_list hands the reply to DoProgress.
    public void getTopTrungHuInGame(int service) {
        typeShowNoHuList = 2;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("service", service);
        data.Add("page", 1);
        data.Add("pageSize", 50);
        Managers.Instance.ClientSendEventToServer("get_no_hu_list", data);
    }

    private void get_no_hu_list_game(BestHTTP.SocketIO.Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
    }
    /// <summary>
    /// Web and Windows players use the web panel set: the Tai Xiu and game panels are scaled to
    /// 0.6, except allGamePlay entry 5, and the help panel to 0.7. Mobile swaps in the mobile
    /// panels only for the history and detail fields, so the other detail texts and images keep
    /// their inspector values there.
    /// </summary>
    public void checkPlaform() {
        if (Application.platform == RuntimePlatform.WebGLPlayer || Application.platform == RuntimePlatform.WebGLPlayer || Application.platform == RuntimePlatform.WindowsPlayer) {
            isMobile = false;
            allGamePlayTaiXiu.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
            allPanelHelp.transform.localScale = new Vector3(0.7f, 0.7f, 0f);
            scrollResultHistory = PanelManager.instance.historyTaiXiuWeb;
            panelActiveHistoryTaiXiu = PanelManager.instance.panelActiveHistoryTaiXiuWeb;
            objectHelp = PanelManager.instance.panelHelpTaiXiuWeb;
            chiTietPhienPanel = PanelManager.instance.panelChiTietTaiXiuWeb;
            chiTietPhienTaiContent = PanelManager.instance.chiTietPhienTaiContentWeb;
            chiTietPhienXiuContent = PanelManager.instance.chiTietPhienXiuContentWeb;
            scrollViewChiTietTai = PanelManager.instance.scrollViewChiTietTaiWeb;
            scrollViewChiTietXiu = PanelManager.instance.scrollViewChiTietXiuWeb;
            chiTietPhienTaiItem = PanelManager.instance.chiTietPhienTaiItemWeb;
            chiTietPhienXiuItem = PanelManager.instance.chiTietPhienXiuItemWeb;
            chiTietPhienSectionText = PanelManager.instance.chiTietPhienSectionTextWeb;
            chiTietPhienTaiDatText = PanelManager.instance.chiTietPhienTaiDatTextWeb;
            chiTietPhienTaiHoanText = PanelManager.instance.chiTietPhienTaiHoanTextWeb;
            chiTietPhienXiuDatText = PanelManager.instance.chiTietPhienXiuDatTextWeb;
            chiTietPhienXiuHoanText = PanelManager.instance.chiTietPhienXiuHoanTextWeb;
            chiTietPhienDice1ImageView = PanelManager.instance.chiTietPhienDice1ImageViewWeb;
            chiTietPhienDice2ImageView = PanelManager.instance.chiTietPhienDice2ImageViewWeb;
            chiTietPhienDice3ImageView = PanelManager.instance.chiTietPhienDice3ImageViewWeb;
            chiTietPhienTongText = PanelManager.instance.chiTietPhienTongTextWeb;
            imgLightTai = PanelManager.instance.imgLightTaiWeb;
            imgLightXiu = PanelManager.instance.imgLightXiuWeb;
            for (int i = 0; i < allGamePlay.Length; i++) {
                if (i != 5) {
                    allGamePlay[i].transform.localScale =new Vector3(0.6f, 0.6f, 0f);
                }
            }
        } else {
            scrollResultHistory = PanelManager.instance.historyTaiXiuMobile;
            panelActiveHistoryTaiXiu = PanelManager.instance.panelActiveHistoryTaiXiuMobile;
            objectHelp = PanelManager.instance.panelHelpTaiXiuMobile;
            chiTietPhienPanel = PanelManager.instance.panelChiTietTaiXiuMobile;
            chiTietPhienTaiContent = PanelManager.instance.chiTietPhienTaiContentMobile;
            chiTietPhienXiuContent = PanelManager.instance.chiTietPhienXiuContentMobile;
            scrollViewChiTietTai = PanelManager.instance.scrollViewChiTietTaiMobile;
            scrollViewChiTietXiu = PanelManager.instance.scrollViewChiTietXiuMobile;
            chiTietPhienTaiItem = PanelManager.instance.chiTietPhienTaiItemMobile;
            chiTietPhienXiuItem = PanelManager.instance.chiTietPhienXiuItemMobile;
            isMobile = true;
        }
        // The detail scroll listeners attach to whichever panel set was just chosen. Each call
        // adds them again, and Start calls this once.
        scrollRectChiTietTai = scrollViewChiTietTai.transform.GetComponent<ScrollRect>();
        scrollRectChiTietTai.onValueChanged.AddListener(ScrollViewChiTietTaiListen);
        scrollRectChiTietXiu = scrollViewChiTietXiu.transform.GetComponent<ScrollRect>();
        scrollRectChiTietXiu.onValueChanged.AddListener(ScrollViewChiTietXiuListen);

        scrollReactListGame = scrollListGame.transform.GetComponent<ScrollRect>();
        scrollReactListGame.onValueChanged.AddListener(ScrollViewListGameListen);
        // Stores the platform enum's name, for example "Android", as text.
        device = "" + Application.platform;
    }

    /// <summary>
    /// A normalized y below 0 means the list was pulled past its bottom, which asks for the next
    /// Tai page unless one is loading. Clearing isScroll lets one overscroll send only one request;
    /// any later scroll event sets it again.
    /// </summary>
    public void ScrollViewChiTietTaiListen(Vector2 value) {
        if (value.y < 0 && !isLoadDataTai && isScroll) {
            isScroll = false;
            getDataDetailSectionTai(1, 0);
        } else {
            isScroll = true;
        }
    }

    /// <summary>
    /// Any horizontal position short of the right end (x below 1) lights the first dot; only at x =
    /// 1 does the second dot light.
    /// </summary>
    public void ScrollViewListGameListen(Vector2 value) {
        if (value.x < 1) {
            dotListGameOne.transform.GetChild(0).gameObject.SetActive(true);
            dotListGameTwo.transform.GetChild(0).gameObject.SetActive(false);
        } else {
            dotListGameOne.transform.GetChild(0).gameObject.SetActive(false);
            dotListGameTwo.transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same overscroll paging as the Tai list, for the Xiu page, using the shared isScroll flag.
    /// </summary>
    public void ScrollViewChiTietXiuListen(Vector2 value) {
        if (value.y < 0 && !isLoadDataXiu && isScroll) {
            isScroll = false;
            getDataDetailSectionXiu(1, 0);
        } else {
            isScroll = true;
        }
    }
    private static void HandleNotificationOpened(OSNotificationOpenedResult result) {
    }

    /// <summary>
    /// Counts down in one-second steps and publishes each value in countdownValueTime. From 2, the
    /// value is 1 after one second and 0 after two, which reopens chat. Only whole-number starts
    /// land exactly on 0, the value that sets statusChat.
    /// </summary>
    public IEnumerator StartCountdownChat(float countdownValue = 2) {
        while (countdownValue > 0) {
            yield return new WaitForSeconds(1.0f);
            countdownValue--;
            countdownValueTime = countdownValue;
            if (countdownValue == 0) {
                statusChat = true;
            }
        }
    }

    /// <summary>
    /// Sends only non-empty text, clears the field and locks chat for two seconds. While locked, it
    /// posts a local line (type 101) with the seconds still left and sends nothing.
    /// </summary>
    public void sendChat() {
        if (statusChat) {
            // Appending "" makes the text non-null, so only the length check can stop an empty
            // send.
            string text = instance.inputChat.text + "";
            if (text != null && text.Length > 0) {
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("text", text);
                Managers.Instance.ClientSendEventToServer("tai_xiu_send_chat",
                data);
                instance.inputField.GetComponentInChildren<UnityEngine.UI.InputField>().text = "";
                statusChat = false;
                StartCoroutine(StartCountdownChat(2));
            }

        } else {
            DoProgress.instance._AddTaiXiuChat("", "Bạn phải đợi thêm " + countdownValueTime + "s để gửi tin nhắn", 101);
        }

    }

    /// <summary>
    /// The room type is always sent as 0, and the room id is kept for the Cao Thap jackpot tween.
    /// </summary>
    public void JoinRoomMiniCaoThap(int roomId) {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomId", roomId);
        data.Add("roomType", 0);
        roomIDMiniCaoThap = roomId;
        Managers.Instance.ClientSendEventToServer("mini_cao_thap_join_room",
        data);
    }
    /// <summary>
    /// Refreshes the profile, clears the road dictionaries and resets the Cao Thap choice and
    /// result to -1. It then sets the gated buttons and reads the balance before checkInRoom.
    /// </summary>
    public void updateData() {
        ProfileUser.Instance._UpdateData();

        dts = new Dictionary<int, List<int>>();
        dtsIndex = new Dictionary<int, List<int>>();

        indexChoice = -1;
        PlayerPrefs.SetInt("indexChoice", indexChoice);

        indexScrollRectItems = new int[3];
        indexScrollRectBonus = new int[2];

        // The gift code, shop and event buttons share the same version gate as _isShowGold.
        if (PlayerPrefs.GetInt("version") >= VERSION) {
            btnGiftCode.SetActive(true);
            btnShop.SetActive(true);
            btnEvent.SetActive(true);
        } else {
            btnGiftCode.SetActive(false);
            btnShop.SetActive(false);
            btnEvent.SetActive(false);
        }

        indexResultMiniCaoThap = -1;


        // long.Parse throws when the stored text is not a whole number, and checkInRoom is then
        // not reached.
        gold = long.Parse(PlayerPrefs.GetString("diamond"));

        checkInRoom();
    }

    void get_chat_thread(BestHTTP.SocketIO.Socket socket, Packet packet, params object[] args) {
    }

    // Gold shows only once the server version stored at log-in reaches VERSION, as for the shop buttons in updateData.
    public static bool _isShowGold() {
        return PlayerPrefs.GetInt("version") >= VERSION;
    }

    /// <summary>
    /// The result comes back through the mini_ba_cay_start listener, MINI_BA_CAY_START.
    /// </summary>
    public void StartMini3Cay(int roomId, int roomType) {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomId", roomId);
        data.Add("roomType", roomType);
        Managers.Instance.ClientSendEventToServer("mini_ba_cay_start", data);
    }

    /// <summary>
    /// The result comes back through the mini_poker_start listener, MINI_POKER_START.
    /// </summary>
    public void StartMiniPoker(int roomId, int roomType) {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomId", roomId);
        data.Add("roomType", roomType);
        Managers.Instance.ClientSendEventToServer("mini_poker_start", data);
    }

    // A new app config: stores the keys as at log-in.
    public void APP_CONFIG(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        Utils.showLog(res[1].ToString());
        if (res[1]["status"].AsInt == 0) {
            JSONNode appConfig = res[1]["appConfig"];
            PlayerPrefs.SetString("fanPageLink", appConfig["fanPageLink"]);
            PlayerPrefs.SetString("messageLink", appConfig["messageLink"]);
            PlayerPrefs.SetString("phoneNumber", appConfig["phoneNumber"]);
            PlayerPrefs.SetInt("isShowAgency", appConfig["isShowAgency"].AsInt);
            // The stored version is what _isShowGold and updateData compare with VERSION.
            PlayerPrefs.SetInt("version", appConfig["version"].AsInt);
        } else {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    // The account type changed: stores it and updates the transfer screen for the new type.
    public void CHANGE_USER_TYPE(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        Utils.showLog(res[1].ToString());
        if (res[1]["status"].AsInt == 0) {
            ProfileUser.Instance.userType = res[1]["userType"].AsInt;
            PlayerPrefs.SetInt("usertype", res[1]["userType"].AsInt);
            ProfileUser.Instance._UpdateData();
        } else {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    // Money converted: stores the new balance and shows the diamonds again.
    public void CONVERT_MONEY(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        Utils.showLog(res[1].ToString());
        if (res[1]["status"].AsInt == 0) {
            gold = res[1]["diamond"].AsLong;
            // Stored as the server's text, the form that updateData later parses with long.Parse.
            PlayerPrefs.SetString("diamond", res[1]["diamond"]);
            updateMoney();
        } else {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    // GameManager has no agency table (ProfileUser draws it from user_get_agency1_list): errors only.
    public void GET_LIST_AGENCY(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        Utils.showLog(res[1].ToString());
        if (res[1]["status"].AsInt != 0) {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    /// <summary>
    /// The three cards, the hand and the money won go to the fields that setResultMini3Cay reads;
    /// the frames then turn the cards.
    /// </summary>
    public void MINI_BA_CAY_START(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        if (res[1]["status"].AsInt == 0) {
            JSONNode cards = res[1]["cards"];
            // Sized to the reply, so a reply with a different card count replaces the array
            // instead of overrunning it.
            lstResultIndexCardMini3Cay = new int[cards.Count];
            for (int i = 0; i < cards.Count; i++) {
                lstResultIndexCardMini3Cay[i] = cards[i].AsInt;
            }
            indexResultMini3Cay = res[1]["result"].AsInt;
            addMoneyMini3Cay = res[1]["moneyWin"].AsLong;
            checkCardAnimMini3Cay = true;
        } else {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    /// <summary>
    /// A successful choice needs nothing here; the drawn card arrives separately as
    /// mini_cao_thap_turn_result.
    /// </summary>
    public void MINI_CAO_THAP_CHOICE(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        if (res[1]["status"].AsInt != 0) {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    /// <summary>
    /// Only a successful reply redraws the table for a new turn.
    /// </summary>
    public void MINI_CAO_THAP_NEW_TURN(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        if (res[1]["status"].AsInt == 0) {
            displayNewTurnMiniCaoThap();
        } else {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    /// <summary>
    /// Fills the card, the outcome, the amounts, the aces and the known cards, then starts the
    /// reveal that Update runs.
    /// </summary>
    public void MINI_CAO_THAP_TURN_RESULT(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        if (res[1]["status"].AsInt == 0) {
            indexCardMiniCaoThap = res[1]["card"].AsInt;
            indexResultMiniCaoThap = res[1]["result"].AsInt;
            depositsCaoThap = res[1]["deposits"].AsLong;
            moneyCao = res[1]["moneyCao"].AsLong;
            moneyThap = res[1]["moneyThap"].AsLong;
            countAt = res[1]["countAt"].AsInt;
            // The known-card list is replaced, not extended, so it always holds exactly the cards
            // of this reply.
            baiDaBiet = new List<JSONNode>();
            for (int i = 0; i < res[1]["baiDaBiet"].Count; i++) {
                baiDaBiet.Add(res[1]["baiDaBiet"][i]);
            }
            checkCardAnimMiniCaoThap = true;
        } else {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    /// <summary>
    /// One PokerHistoryElement row per play, made from prefabHistoryMiniPoker.
    /// </summary>
    public void MINI_POKER_PLAY_HISTORY(Socket socket, Packet packet, params object[] args) {
        // The content is cleared before the status check, so a failed page leaves the list empty
        // with the old paging buttons.
        JSONNode res = JSON.Parse(packet.ToString());
        UIManager.instance._ClearContent(contentHistoryMiniPoker);
        if (res[1]["status"].AsInt == 0) {
            logicHideShowBtnNextBack(res[1], panelActionHistoryMiniPoker, pageHistoryMiniPoker);
            JSONNode histories = res[1]["miniPokerPlayHistories"];
            for (int i = 0; i < histories.Count; i++) {
                GameObject item = Instantiate(prefabHistoryMiniPoker);
                item.transform.SetParent(contentHistoryMiniPoker.transform);
                item.transform.localScale = Vector3.one;
                item.GetComponent<PokerHistoryElement>().SetInfoElement(histories[i]["session"], histories[i]["time"], histories[i]["bet"].AsLong,
                    histories[i]["result"].AsInt, histories[i]["receiveMoney"].AsLong, histories[i]["surplusMoney"].AsLong);
            }
        } else {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    /// <summary>
    /// The five cards, the hand and the money won go to the fields that setResultMiniPoker reads;
    /// the frames then turn the cards.
    /// </summary>
    public void MINI_POKER_START(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        if (res[1]["status"].AsInt == 0) {
            JSONNode cards = res[1]["cards"];
            lstResultIndexCard = new int[cards.Count];
            for (int i = 0; i < cards.Count; i++) {
                lstResultIndexCard[i] = cards[i].AsInt;
            }
            indexResultMiniPoker = res[1]["result"].AsInt;
            addMoneyMiniPoker = res[1]["moneyWin"].AsLong;
            checkCardAnimMiniPoker = true;
        } else {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    /// <summary>
    /// Only a successful leave hides the Tai Xiu panel; on error the panel stays open with the
    /// message.
    /// </summary>
    public void TAI_XIU_LEAVE_ROOM(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        if (res[1]["status"].AsInt == 0) {
            allGamePlayTaiXiu.SetActive(false);
        } else {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    /// <summary>
    /// Reuses the fixed rows in the platform's table instead of instantiating new ones: with 10
    /// rows and 7 histories, rows 7 to 9 are hidden. The table must hold at least as many rows as
    /// the reply has entries. Paging uses the page sent in the reply, not a local counter.
    /// </summary>
    public void TAI_XIU_PLAY_HISTORY(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        if (res[1]["status"].AsInt != 0) {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
            return;
        }
        JSONNode histories = res[1]["taiXiuPlayHistories"];
        logicHideShowBtnNextBack(res[1], panelActiveHistoryTaiXiu, res[1]["page"].AsInt);
        // The rows are already in the table's content: the spare ones are hidden.
        GameObject content = isMobile ? PanelManager.instance.contentHistoryTaiXiMobile : PanelManager.instance.contentHistoryTaiXiuWeb;
        for (int i = 0; i < content.transform.childCount; i++) {
            content.transform.GetChild(i).gameObject.SetActive(i < histories.Count);
        }
        for (int i = 0; i < histories.Count; i++) {
            Transform row = content.transform.GetChild(i);
            row.Find("phien").GetComponent<Text>().text = "#" + histories[i]["sectionId"].AsInt;
            row.Find("time").GetComponent<Text>().text = histories[i]["time"];
            // taiXiu 1 is shown as Tài and any other value as Xỉu. The dice are joined as, for
            // example, "3-5-6".
            row.Find("cuadat").GetComponent<Text>().text = histories[i]["taiXiu"].AsInt == 1 ? "Tài" : "Xỉu";
            row.Find("ketqua").GetComponent<Text>().text = histories[i]["dice1"].AsInt + "-" + histories[i]["dice2"].AsInt + "-" + histories[i]["dice3"].AsInt;
            row.Find("tiendat").GetComponent<Text>().text = _toPrettyString(histories[i]["putted"].AsLong);
            row.Find("hoan").GetComponent<Text>().text = _toPrettyString(histories[i]["back"].AsLong);
            row.Find("nhan").GetComponent<Text>().text = _toPrettyString(histories[i]["receiveMoney"].AsLong);
        }
    }

    public void TAI_XIU_SWITCH_ROOM(Socket socket, Packet packet, params object[] args) {
        JSONNode res = JSON.Parse(packet.ToString());
        if (res[1]["status"].AsInt == 0) {
            // The new room comes back as on joining a room.
            TAI_XIU_JOIN_OR_CREATE_ROOM(socket, packet, args);
        } else {
            ProfileUser.Instance.showAlertInfomationPanel(res[1]["message"]);
        }
    }

    /// <summary>
    /// Empties the strip of known cards under the Cao Thap table.
    /// </summary>
    public void xoaLichSuCaoThap() {
        UIManager.instance._ClearContent(scrollViewCardKnow);
    }

    // As logicHideShowBtnNextBack, for the session details' two lists, Tai and Xiu.
    public void logicHideShowBtnNextBackSesstionTX(JSONNode data, GameObject panelAction) {
        // Back shows if either list is past page 1, and next shows if either list has more pages.
        // For example, Tai on page 1 of 3 and Xiu on page 2 of 2 show both buttons.
        panelAction.transform.GetChild(0).gameObject.SetActive(pageSesstionDetailTai > 1 || pageSesstionDetailXiu > 1);
        panelAction.transform.GetChild(1).gameObject.SetActive(pageSesstionDetailTai < data["totalPageTai"].AsInt || pageSesstionDetailXiu < data["totalPageXiu"].AsInt);
    }

    // As KimCuongManager.updateHuMoney: the jackpot of the room in play; Update shows the amount.
    public void updateHuMoneyMiniBaCay() {
        DG.Tweening.DOTween.To(() => huMoneyBaCay, x => huMoneyBaCay = x, MoneyTopHu.instance.huInfo.miniBaCayRoom[0][roomIDMini3Cay], 1f);
    }

    public void updateHuMoneyMiniCaoThap() {
        // Tweens the displayed Cao Thap jackpot over one second to the value in MoneyTopHu's first
        // room row, at the joined room's index.
        DG.Tweening.DOTween.To(() => moneyCaoThap, x => moneyCaoThap = x, MoneyTopHu.instance.huInfo.miniCaoThapRoom[0][roomIDMiniCaoThap], 1f);
    }

    public void updateHuMoneyMinpoker() {
        // Same tween for Mini Poker, indexed by roomIDMiniPoker.
        DG.Tweening.DOTween.To(() => huMoneyMiniPoker, x => huMoneyMiniPoker = x, MoneyTopHu.instance.huInfo.miniPokerRoom[0][roomIDMiniPoker], 1f);
    }

    // panelAction's child 0 is the back button, child 1 the next one: back hides on the first page, next on the last.
    public void logicHideShowBtnNextBack(JSONNode data, GameObject panelAction, int page) {
        // Page 1 of 3 hides back and shows next; page 3 of 3 shows back and hides next. A reply
        // without totalPage reads as 0, which hides next.
        panelAction.transform.GetChild(0).gameObject.SetActive(page > 1);
        panelAction.transform.GetChild(1).gameObject.SetActive(page < data["totalPage"].AsInt);
    }

    public void hideTxtCongratulationMiniPoker() {
        // Hides both the win panel and the amount label, so the next spin starts without the old
        // win showing.
        panelWinMiniPoker.SetActive(false);
        txtAddMoneyMiniPoker.gameObject.SetActive(false);
    }

    public void hideTxtCongratulationMini3Cay() {
        txtCongratulationMini3Cay.gameObject.SetActive(false);
    }

    public void hideTxtAddMoneyMini3Cay() {
        txtAddMoneyMini3Cay.gameObject.SetActive(false);
    }
}
