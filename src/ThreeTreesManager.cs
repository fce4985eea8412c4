/*
 * Drives one card-game table on the client, talking to a Socket.IO server through
 * Managers.Instance. Button handlers send room requests: list, create, join, play now, ready,
 * start, flip and leave. Server replies arrive as JSON arrays and are read with SimpleJSON from
 * index 1. The handlers store gameState, isBanker, isReadyAll, overTurn, isReadyPlayer, isDangXem
 * and isShare, and these fields decide which buttons show and whether the three countdown
 * coroutines keep running. A round runs as follows: OnGameUpdateSection with state 1 starts
 * ShareCard, which starts the flip countdown. OnGameFinish resets the round and starts the ready
 * countdown. An update with isReadyAll 1 starts the banker's start countdown.
 */
using BestHTTP.SocketIO;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThreeTreesManager : MonoBehaviour
{

    public static ThreeTreesManager Instance = new ThreeTreesManager();



    /// <summary>
    /// Read from the first entry of gamePlayerInfos, which the code treats as the local player. 1
    /// selects the banker layout (start button, no ready button); any other value selects the ready
    /// button.
    /// </summary>
    int isBanker;
    /// <summary>
    /// Set from roomId on a successful join and sent with ready, start and flip. Leave requests
    /// instead parse txtIdTable.text, which the join writes from the same field.
    /// </summary>
    int idRoom;

    /// <summary>
    /// The local player's overturn flag from each section update. While it is 0 during play, the
    /// flip countdown keeps ticking and ends by flipping automatically.
    /// </summary>
    int overTurn;
    /// <summary>
    /// 1 when the server reports every player ready. The start countdown only ticks while it is 1
    /// and gameState is 0. OnGameFinish sets it back to 0.
    /// </summary>
    int isReadyAll;
    /// <summary>
    /// Set by the game_ready reply and cleared in OnGameFinish. Once true it ends the ready
    /// countdown loop and blocks its automatic btnReady.
    /// </summary>
    bool isReadyPlayer = false;
  
    [Header("Table")]
    public Text txtLogBet = null;
    public Text txtIdTable = null;

    public Text txtTimer = null;

    [Header("Card")]
    public List<Sprite> lstCard = null;
    [Header("Player")]
    public List<GameObject> lstPlayer = null;
    [Header("ShareCard")]
    public List<GameObject> lstCardtoShare = null;
    public Transform posStartShare = null;
    /// <summary>
    /// Set when a deal starts and cleared only in OnGameFinish, so each round deals once.
    /// </summary>
    bool isShare = false;



    List<int> lstResultCardFromServer = new List<int>(3);

    [Header("GamePlay")]
    public GameObject buttonReady = null;
    public GameObject buttonBatDau = null;
    public GameObject buttonLatBai = null;
    /// <summary>
    /// Server room state. The code treats 1 as a round in play (dealing, flip countdown, radial
    /// drain, confirmed leave) and 0 as between rounds.
    /// </summary>
    int gameState;

    /// <summary>
    /// True after joining a room whose state is 1. It blocks every button request, every countdown,
    /// ShareCard and all section updates until OnGameFinish clears it.
    /// </summary>
    private bool isDangXem = false;


    void Awake()
    {
        if (Instance != null) return;
        Instance = this;

        // The same twelve event names are passed to the _Off call here, before Start registers
        // handlers for them.
        ThreeTreesListener_Off();
    }

    void Start()
    {
        ThreeTreesListener();
    }
    /// <summary>
    /// Start index for the seat loop in OnGameUpdateSection. It is advanced on every pass and reset
    /// to 0 after the loop. If the loop returns early at a null seat, the next update starts after
    /// that seat rather than at 0.
    /// </summary>
    private int _index = 0;

    public Transform tfPlayerCurrent;


    /// <summary>
    /// Shared by all three countdown coroutines; each one overwrites it when it starts.
    /// </summary>
    private float currCountdownValue;
    // The running countdowns, as StartCoroutine was given them, so that they can be stopped.
    private IEnumerator countdownLatBai, countdownReady, countdownStart;


    void Update()
    {
        // While a round is in play, the radial image drains every frame over an 11-second span.
        if (gameState == 1)
        {
            FillCountDown(11f);
        }
    }

    /// <summary>
    /// Seconds left on the radial image. It is reset to 11 wherever the image is hidden or a
    /// countdown is stopped.
    /// </summary>
    private float _time = 11f;
    private Vector3 posEnable = new Vector3(0, 0, 0);
    /// <summary>
    /// Drains the fill linearly: with _t = 11, after 5.5 s _time is 5.5 and fillAmount is 0.5.
    /// Because _time only moves downward from 11, the else branch needs _time above _t. Below zero,
    /// Image clamps fillAmount to 0, so the image stays empty until another method hides it.
    /// </summary>
    void FillCountDown(float _t)
    {
        if (imgCountDown != null && imgCountDown.gameObject.activeSelf)
        {
            if (_time <= _t)
            {
                _time -= Time.deltaTime;
                imgCountDown.fillAmount = _time / _t;
            }
            else
            {
                imgCountDown.gameObject.SetActive(false);
                _time = _t;
            }
        }
    }


    /// <summary>
    /// Radial Image drained by FillCountDown. It is shown by ShareCard and hidden by flip, ready,
    /// finish and the countdown exits.
    /// </summary>
    public Image imgCountDown = null;

    private void ThreeTreesListener()
    {
        // Each handler returns at once unless UIManager.instance.gameType is one of the two
        // game-type constants, so events for other games are ignored.
        Managers.Instance.ClientListenEventFromServer("game_room_list", OnGameRoomList);
        Managers.Instance.ClientListenEventFromServer("game_create_room", OnGameCreateRoom);
        Managers.Instance.ClientListenEventFromServer("game_join_room", OnGameJoinRoom);

        Managers.Instance.ClientListenEventFromServer("game_start", OnGameStart);
        Managers.Instance.ClientListenEventFromServer("game_start_notify", OnGameStartNotify);

        Managers.Instance.ClientListenEventFromServer("game_leave_room", OnGameLeaveRoom);
        Managers.Instance.ClientListenEventFromServer("game_ready", OnGameReady);
        Managers.Instance.ClientListenEventFromServer("game_change_bet", OnGameChangeBet);
        Managers.Instance.ClientListenEventFromServer("game_kick_room", OnGameKickRoom);

        Managers.Instance.ClientListenEventFromServer("game_update_section", OnGameUpdateSection);
        Managers.Instance.ClientListenEventFromServer("game_lat_bai", OnGameLatBai);
        Managers.Instance.ClientListenEventFromServer("game_finish", OnGameFinish);
    }

    private void ThreeTreesListener_Off()
    {
        Managers.Instance.ClientListenEventFromServer_Off("game_room_list");
        Managers.Instance.ClientListenEventFromServer_Off("game_create_room");
        Managers.Instance.ClientListenEventFromServer_Off("game_join_room");

        Managers.Instance.ClientListenEventFromServer_Off("game_start");
        Managers.Instance.ClientListenEventFromServer_Off("game_start_notify");

        Managers.Instance.ClientListenEventFromServer_Off("game_leave_room");
        Managers.Instance.ClientListenEventFromServer_Off("game_ready");
        Managers.Instance.ClientListenEventFromServer_Off("game_change_bet");
        Managers.Instance.ClientListenEventFromServer_Off("game_kick_room");

        Managers.Instance.ClientListenEventFromServer_Off("game_update_section");
        Managers.Instance.ClientListenEventFromServer_Off("game_lat_bai");
        Managers.Instance.ClientListenEventFromServer_Off("game_finish");


    }
    /// <summary>
    /// Short amount text. From 0 to 999 it prints as is. From 1000 to 9999 the leading digit (9999
    /// / 1000f truncates to 9) is joined to the remaining digits, so 1234 gives "1,234". Anything
    /// else is divided by 1000 with integer truncation and grouped, so 15600 gives "15K". A
    /// negative such as -5 falls into that last branch: -5 / 1000 is 0, giving "0K".
    /// </summary>
    public string convertNumber(long number)
    {
        string result = string.Empty;
        long thousands = 0;
        if (number < 1000 && number >= 0)
        {
            result = number.ToString();
        }
        else if (number < 10000 && number >= 1000)
        {
            string digits = string.Empty;
            digits = number.ToString();
            result = ((long)((float)number / 1000f)).ToString() + "," + digits.Substring(1, digits.Length - 1);
        }
        else
        {
            thousands = number / 1000;
            result = _toPrettyString(thousands) + "K";
        }

        return result.Trim();
    }

    /// <summary>
    /// The "#,0" pattern groups thousands with no leading zero, e.g. 1234567 gives "1,234,567" and 5
    /// gives "5".
    /// </summary>
    public string _toPrettyString(long number)
    {
        string currency = string.Empty;
        if (number != 0)
        {
            // Format uses the current culture, so the group separator follows the device's culture
            // setting.
            currency = string.Format("{0:#,0}", number);
        }
        else
        {
            currency = "0";
        }
        return currency.Trim();
    }


    public void GetRoomList(int _roomType)
    {
        // Loading is hidden here; OnGameRoomList also hides it when the reply arrives.
        DeActiveObject(UIManager.instance.panelLoading);

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", _roomType);
        data.Add("gameType", UIManager.instance.gameType);

        Managers.Instance.ClientSendEventToServer("game_room_list", data);
    }

    /// <summary>
    /// tham gia phong ban
    /// </summary>

    public void btnJoinRoom_NoPass(int _roomId)
    {
        // The empty password marks an open room. The reply is handled by OnGameJoinRoom, which
        // builds the table on status 0.
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("gameType", UIManager.instance.gameType);
        data.Add("roomId", _roomId);
        data.Add("roomType", UIManager.instance.roomType);
        data.Add("password", string.Empty);

        Managers.Instance.ClientSendEventToServer("game_join_room", data);
    }

    /// <summary>
    /// tham gia phong an pass
    /// </summary>

    public void btnJoinRoom_Pass(int _roomId, string _pass)
    {

        // Same request as btnJoinRoom_NoPass with the typed password. A failure comes back as a
        // dialog message in OnGameJoinRoom.
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("gameType", UIManager.instance.gameType);
        data.Add("roomId", _roomId);
        data.Add("roomType", UIManager.instance.roomType);
        data.Add("password", _pass);

        Managers.Instance.ClientSendEventToServer("game_join_room", data);

    }

    /// <summary>
    /// tao phong
    /// </summary>


    public void btnCreateRoom(int _roomType, long _bet, string _pass)
    {
        // In OnGameCreateRoom only a reply status of 1 reaches the player, as a dialog with the
        // server's message.
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", _roomType);
        data.Add("gameType", UIManager.instance.gameType);
        data.Add("bet", _bet);
        data.Add("password", _pass);

        Managers.Instance.ClientSendEventToServer("game_create_room", data);
    }


    public void btnPlayNow(int _roomType)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", _roomType);
        data.Add("gameType", UIManager.instance.gameType);

        Managers.Instance.ClientSendEventToServer("game_play_now", data);
    }

    // ve lai giao dien chon ban choi


    public void btnRefresh()
    {
        // The room list reply repopulates the pooled room entries.
        UIManager.instance.txtLog.text = string.Empty;
        GetRoomList(UIManager.instance.roomType);
    }

    public void btnReady()
    {
        // The timer text is cleared before the spectator check, so even a spectator's press clears
        // it. Nothing is sent while isDangXem.
        txtTimer.text = string.Empty;
        if (isDangXem) return;

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", UIManager.instance.roomType);
        data.Add("gameType", UIManager.instance.gameType);
        data.Add("roomId", idRoom);

        Managers.Instance.ClientSendEventToServer("game_ready", data);

        buttonReady.SetActive(false);

        // Every seat is reset, including hidden ones, and no entry is null-checked here.
        for (int i = 0; i < lstPlayer.Count; i++)
        {
            lstPlayer[i].GetComponent<PlayerObj>().ResetPlayer();
        }
        if (imgCountDown != null)
        {
            imgCountDown.gameObject.SetActive(false);
        }
        _time = 11f;
        // Stopping the ready countdown keeps it from calling btnReady again when its count ends.
        if (countdownReady != null) StopCoroutine(countdownReady);
    }

    /// <summary>
    /// bat dau vao ban choi
    /// </summary>
    public void btnStartGame()
    {
        // Also called by StartCountdownStart when its count ends with everyone still ready.
        if (isDangXem) return;

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", UIManager.instance.roomType);
        data.Add("gameType", UIManager.instance.gameType);
        data.Add("roomId", idRoom);

        Managers.Instance.ClientSendEventToServer("game_start", data);
        txtTimer.text = string.Empty;

        // Stopping the start countdown keeps it from sending game_start a second time.
        if (countdownStart != null) StopCoroutine(countdownStart);
    }

    public void btnLatBai()
    {
        // Also called by StartCountdownLatBai when the local player has not flipped by the end of
        // the count.
        if (isDangXem) return;

        txtTimer.text = string.Empty;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", UIManager.instance.roomType);
        data.Add("gameType", UIManager.instance.gameType);
        data.Add("roomId", idRoom);

        Managers.Instance.ClientSendEventToServer("game_lat_bai", data);
        buttonLatBai.SetActive(false);

        if (imgCountDown != null)
        {
            imgCountDown.gameObject.SetActive(false);
        }
        _time = 11f;
        // Stopping the flip countdown keeps the automatic flip from sending game_lat_bai again.
        if (countdownLatBai != null) StopCoroutine(countdownLatBai);
    }

    public void btnHelp()
    {
        UIManager.instance.txtLog.text = string.Empty;
    }

    public void btnBack()
    {
        // Hides every pooled room entry; OnGameRoomList shows them again as needed.
        for (int i = 0; i < UIManager.instance.lstRoom.Count; ++i)
        {
            UIManager.instance.lstRoom[i].SetActive(false);
        }

        if (UIManager.instance.panelLoading != null)
        {
            DeActiveObject(UIManager.instance.panelLoading);
        }
    }
    public void btnBack_SelectRoom()
    {
        // Shows loading, clears the room list, returns to the room picker and requests a fresh
        // list.
        if (UIManager.instance.panelLoading != null)
        {
            ActiveObject(UIManager.instance.panelLoading);
        }

        for (int i = 0; i < UIManager.instance.lstRoom.Count; ++i)
        {
            UIManager.instance.lstRoom[i].SetActive(false);
        }

        ActiveObject(UIManager.instance.panelSelectRoom);
        DeActiveObject(UIManager.instance.panel_3cay);
        GetRoomList(UIManager.instance.roomType);
    }

    public void btnBackToSelectRoom()
    {
        // During a round, leaving needs confirmation through panelLeaveRoom.
        if (gameState == 1)
        {
            ActiveObject(UIManager.instance.panelLeaveRoom);
            return;
        }

        // Between rounds the player leaves at once. txtIdTable must hold the numeric room id
        // written on join; int.Parse throws on any other text. Other gameState values do nothing.
        if (gameState == 0)
        {
            ActiveObject(UIManager.instance.panelSelectRoom);
            DeActiveObject(UIManager.instance.panel_3cay);

            foreach (GameObject g in lstPlayer)
            {
                g.SetActive(false);

            }

            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("roomType", UIManager.instance.roomType);
            data.Add("gameType", UIManager.instance.gameType);
            data.Add("roomId", int.Parse(txtIdTable.text));
      
            Managers.Instance.ClientSendEventToServer("game_leave_room", data);
            GetRoomList(UIManager.instance.roomType);

        }
    }

    /// <summary>
    /// Confirm button of panelLeaveRoom. It leaves whatever the state, hides all seats and requests
    /// the room list again.
    /// </summary>
    public void btnBackToSelectRoom_OK()
    {
        foreach (GameObject g in lstPlayer)
        {
            g.SetActive(false);
        }

        ActiveObject(UIManager.instance.panelSelectRoom);
        DeActiveObject(UIManager.instance.panel_3cay);
        DeActiveObject(UIManager.instance.panelLeaveRoom);

        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", UIManager.instance.roomType);
        data.Add("gameType", UIManager.instance.gameType);
        data.Add("roomId", int.Parse(txtIdTable.text));

        Managers.Instance.ClientSendEventToServer("game_leave_room", data);
        GetRoomList(UIManager.instance.roomType);

    }

    public void btnKickRoom()
    {
        // Closes the table after a kick and reloads the room list.
        DeActiveObject(UIManager.instance.panel_3cay);
        GetRoomList(UIManager.instance.roomType);
    }

    /// <summary>
    /// Used on join. Unlike btnReady, it skips null seats and also hides each one.
    /// </summary>
    private void RestartPlayerInfos()
    {
        for (int i = 0; i < lstPlayer.Count; ++i)
        {
            if (lstPlayer[i] != null)
            {
                lstPlayer[i].GetComponent<PlayerObj>().ResetPlayer();
                lstPlayer[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Runs once per round. isShare is set as the deal starts and cleared only in OnGameFinish, so
    /// repeated section updates during play do not deal again.
    /// </summary>
    public IEnumerator ShareCard()
    {
        // Spectators never deal. isShare stops the repeated calls that OnGameUpdateSection makes
        // during a round.
        if (!isDangXem && !isShare)
        {
            isShare = true;
            txtTimer.text = string.Empty;

            AnimChiaBai();

            // The flip button and cards appear one second after the deal animation starts.
            yield return new WaitForSeconds(1f);            //roi dung khoang vai giay moi lat bai

            buttonLatBai.SetActive(true);                   //hien thi len 
            // Only occupied seats, which are the active ones, get their "Card" child shown.
            for (int i = 0; i < lstPlayer.Count; ++i)
            {
                if (lstPlayer[i] != null)
                {
                    if (lstPlayer[i].activeSelf)
                    {
                        lstPlayer[i].transform.Find("Card").gameObject.SetActive(true);
                    }
                }
            }

            // The radial restarts full, and Update drains it over 11 s alongside the text
            // countdown.
            _time = 11f;
            imgCountDown.gameObject.SetActive(true);
            Countdown_LatBai();
        }

    }


    void AnimChiaBai()
    {
        // Needs an Animator on the first share card with a state of that exact name.
        lstCardtoShare[0].GetComponent<Animator>().Play("Chiabai_3cay_1");
    }

    /// <summary>
    /// After a 0.5 s delay it ticks once a second, writing the remaining seconds to txtTimer. With
    /// the default of 11, the text shows 10 down to 0, so the automatic flip comes about 11.5 s
    /// after the start. The loop exits early, hiding the radial, once overTurn is non-zero or the
    /// round leaves state 1.
    /// </summary>
    private IEnumerator StartCountdownLatBai(float countdownValue = 11f)
    {
        currCountdownValue = countdownValue;
        yield return new WaitForSeconds(0.5f);
        while (currCountdownValue > 0)
        {
            if (overTurn == 0 && gameState == 1)
            {

                yield return new WaitForSeconds(1.0f);
                currCountdownValue--;
                txtTimer.text = "Tự động lật bài trong " + currCountdownValue.ToString() + "s";
            }
            else
            {
                if (imgCountDown != null)
                {
                    imgCountDown.gameObject.SetActive(false);
                }
                _time = 11f;
                txtTimer.text = string.Empty;
                break;

            }
        }


        // Flips automatically only if the loop ran out with the player still unflipped and the
        // round still in play.
        if (overTurn == 0 && gameState == 1)     // me chua lat bai thi
        {
            txtTimer.text = string.Empty;
            btnLatBai();
        }


    }

    /// <summary>
    /// Between rounds it gives a non-banker 11 seconds to press ready, then readies them
    /// automatically. The banker sees a waiting text instead. The loop ends early, hiding the
    /// radial, when isReadyPlayer turns true or gameState leaves 0.
    /// </summary>
    private IEnumerator StartCountdownReady(float countdownValue = 11f)
    {
        yield return new WaitForSeconds(0.5f);
        // Only a non-banker gets the ready button; the banker starts the round instead.
        if (isBanker == 0)
        {
            buttonReady.SetActive(true);
        }
        else
        {
            buttonReady.SetActive(false);
        }
        currCountdownValue = countdownValue;
        while (currCountdownValue > 0)
        {
            if (!isReadyPlayer && gameState == 0)
            {
                yield return new WaitForSeconds(1.0f);
                currCountdownValue--;
                // With 4 and then 3 seconds left, every seat is reset, clearing the last round's
                // results from view before the new one.
                if (currCountdownValue == 4f || currCountdownValue == 3f)
                {
                    for (int i = 0; i < lstPlayer.Count; i++)
                    {
                        lstPlayer[i].GetComponent<PlayerObj>().ResetPlayer();
                    }
                }

                if (isBanker == 0)
                {
                    if (isReadyAll == 0)
                    {
                        txtTimer.text = "Ván mới trong " + currCountdownValue.ToString() + "s";
                    }
                    else
                    {
                        txtTimer.text = "Chờ chủ phòng bắt đầu...";
                    }
                }
                else
                {
                    if (isReadyAll == 0)
                    {
                        // For the banker, the radial is hidden on every tick while not everyone is
                        // ready. This line does not check imgCountDown for null.
                        imgCountDown.gameObject.SetActive(false);
                        txtTimer.text = "Chờ người chơi sẵn sàng...";
                    }
                }
            }
            else
            {
                if (imgCountDown != null)
                {
                    imgCountDown.gameObject.SetActive(false);
                }
                _time = 11f;
                break;
            }
        }

        // The automatic ready applies only to a non-banker who has not readied while the table is
        // still between rounds.
        if (!isReadyPlayer && isBanker == 0 && gameState == 0)     // me chua ready thi
        {
            txtTimer.text = string.Empty;
            if (isBanker == 0)
            {
                btnReady();
            }
            
            if (buttonReady.activeSelf)
            {
                buttonReady.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Banker's automatic start: the button shows, then after 1 s six ticks count 5 down to 0,
    /// about 7 s in total. The loop breaks and clears the text as soon as someone is no longer
    /// ready or the round has begun.
    /// </summary>
    private IEnumerator StartCountdownStart(float countdownValue = 6f)
    {
        if (buttonBatDau != null)
        {
            buttonBatDau.SetActive(true);
        }
        currCountdownValue = countdownValue;
        yield return new WaitForSeconds(1f);
        while (currCountdownValue > 0)
        {
            if (isReadyAll == 1 && gameState == 0)
            {
                yield return new WaitForSeconds(1.0f);
                currCountdownValue--;

                if (isBanker == 1)
                {
                    txtTimer.text = "Bắt đầu trong " + currCountdownValue.ToString() + "s";
                }
                else
                {
                    txtTimer.text = "Chờ chủ phòng bắt đầu...";
                }
            }
            else
            {
                if (imgCountDown != null)
                {
                    imgCountDown.gameObject.SetActive(false);
                }
                txtTimer.text = string.Empty;
                break;
            }
        }

        txtTimer.text = string.Empty;
        // The start button is hidden whether the count ran out or broke early.
        buttonBatDau.SetActive(false);

        // Sent only when the count ran out with everyone still ready and the round not begun.
        if (isReadyAll == 1 && gameState == 0)
        {
            btnStartGame();
        }
    }

    private void Countdown_LatBai()
    {
        if (isDangXem) return;
        // The enumerator is stored before it starts so btnLatBai can stop this run.
        StartCoroutine(countdownLatBai = StartCountdownLatBai());
    }

    private void Countdown_Ready()
    {
        if (isDangXem) return;
        // Started by OnGameFinish; btnReady stops it through the stored enumerator.
        StartCoroutine(countdownReady = StartCountdownReady());
    }

    private void Countdown_Start()
    {
        if (isDangXem) return;
        // A later room update restarts the start countdown, so only one of them sends game_start.
        if (countdownStart != null) StopCoroutine(countdownStart);
        StartCoroutine(countdownStart = StartCountdownStart());
    }


    /// <summary>
    /// On quit, a leave is sent for the room id shown in txtIdTable; int.Parse throws if that text
    /// is not a number.
    /// </summary>
    private void OnApplicationQuit()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", UIManager.instance.roomType);
        data.Add("gameType", UIManager.instance.gameType);
        data.Add("roomId", int.Parse(txtIdTable.text));

        Managers.Instance.ClientSendEventToServer("game_leave_room", data);
    }

    #region ON_EVENT_ACTION
    private void OnGameRoomList(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;
        // The parsed packet is an array, and every handler here reads its payload object from
        // index 1.
        JSONNode data = JSON.Parse(packet.ToString());

        if (data == null)
        {
            // Error: data or params
            return;
        }

        int status = data[1]["status"].AsInt;
        JSONNode gameRooms = data[1]["gameRooms"];

        if (UIManager.instance.panelLoading != null)
        {
            DeActiveObject(UIManager.instance.panelLoading);
        }

        if (status == 0)
        {
            // Grows the pool of room entries to match the reply. For example, 7 rooms with 5
            // pooled entries instantiates 2 more. Pooled entries past gameRooms.Count keep their
            // previous state.
            int num = gameRooms.Count - UIManager.instance.lstRoom.Count;

            if (num > 0)
            {
                for (int i = 0; i < num; ++i)
                {
                    GameObject _g = Instantiate(UIManager.instance.roomPrefabs, UIManager.instance.contentRoom, false);
                    UIManager.instance.lstRoom.Add(_g);
                }
            }


            for (int i = 0; i < gameRooms.Count; ++i)
            {

                // Fills entry i from room i: id, bet, player counts, password flag and the current
                // room type.
                if (UIManager.instance.lstRoom[i] != null)
                {
                    UIManager.instance.lstRoom[i].SetActive(true);

                    UIManager.instance.lstRoom[i].GetComponent<RoomObj>().SetInfoRoom(gameRooms[i]["roomId"].AsInt,
                    gameRooms[i]["bet"].AsLong, gameRooms[i]["currentPlayer"].AsInt, gameRooms[i]["maxPlayer"].AsInt, gameRooms[i]["isPassword"].AsInt,
                     UIManager.instance.roomType);
                }

            }

        }
        else
        {
            // A non-zero status shows the server's message in the dialog panel.
            UIManager.instance.ActiveObject(UIManager.instance.panelDialog);
            UIManager.instance.txtLog.text = data[1]["message"];
        }

    }
    private void OnGameCreateRoom(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;

        JSONNode data = JSON.Parse(packet.ToString());
        // This handler does not check for a null parse before indexing.
        int status = data[1]["status"].AsInt;

        if (status == 1)
        {
            UIManager.instance.ActiveObject(UIManager.instance.panelDialog);
            UIManager.instance.txtLog.text = data[1]["message"];
        }
    }


    private void OnGameJoinRoom(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;
        JSONNode data = JSON.Parse(packet.ToString());

        if (data == null)
        {
            // Error: data or params
            return;
        }

        int status = data[1]["status"].AsInt;

        if (UIManager.instance.panelLoading != null)
        {
            DeActiveObject(UIManager.instance.panelLoading);
        }

        // Status 0 means the join succeeded. The table is rebuilt from the reply's room and player
        // lists.
        if (status == 0)
        {
            gameState = data[1]["state"].AsInt;
            JSONNode gameRoomInfo = data[1]["gameRoomInfo"];

            int maxPlayer = gameRoomInfo["maxPlayer"].AsInt;
            int currentPlayer = gameRoomInfo["currentPlayer"].AsInt;
            idRoom = gameRoomInfo["roomId"].AsInt;

            JSONNode gamePlayerInfos = data[1]["gamePlayerInfos"];

            // Seats from any previous room are cleared before the new players are placed.
            RestartPlayerInfos();
            if (buttonLatBai != null)
            {
                buttonLatBai.SetActive(false);
            }
            if (UIManager.instance.panelSelectRoom != null)
            {
                DeActiveObject(UIManager.instance.panelSelectRoom);
            }
            if (UIManager.instance.panelCreateroom != null)
            {
                DeActiveObject(UIManager.instance.panelCreateroom);
            }
            if (txtLogBet != null)
            {
                txtLogBet.gameObject.SetActive(true);
                txtLogBet.text = gameRoomInfo["bet"];
            }
            if (txtIdTable != null)
            {
                txtIdTable.gameObject.SetActive(true);
                txtIdTable.text = gameRoomInfo["roomId"];
            }

            isBanker = gamePlayerInfos[0]["isBanker"].AsInt;

            // Joining during a round makes this client a spectator. All buttons are hidden,
            // isDangXem blocks input and updates, and only names and money are shown until
            // OnGameFinish.
            if (gameState == 1)
            {
                txtTimer.text = "Đang xem...";

                buttonLatBai.SetActive(false);
                buttonReady.SetActive(false);
                buttonBatDau.SetActive(false);
                isDangXem = true;

                for (int i = 0; i < gamePlayerInfos.Count; ++i)
                {
                    // A seat is filled only when money is present and is not the text "null", and
                    // only for the first six entries.
                    if (gamePlayerInfos[i]["money"] != null && gamePlayerInfos[i]["money"] != "null" && i < 6 && lstPlayer[i] != null)
                    {
                        lstPlayer[i].SetActive(true);
                        lstPlayer[i].transform.Find("Ten").GetComponent<Text>().text = gamePlayerInfos[i]["nickname"];
                        lstPlayer[i].transform.Find("Tien").GetComponent<Text>().text = _toPrettyString(gamePlayerInfos[i]["money"].AsLong);
                    }

                }
            }
            else
            {
                txtTimer.text = string.Empty;
                for (int i = 0; i < gamePlayerInfos.Count; ++i)
                {
                    if (gamePlayerInfos[i]["money"] != null && gamePlayerInfos[i]["money"] != "null" && i < 6 && lstPlayer[i] != null)
                    {
                        lstPlayer[i].SetActive(true);
                        lstPlayer[i].transform.Find("Ten").GetComponent<Text>().text = gamePlayerInfos[i]["nickname"];
                        lstPlayer[i].transform.Find("Tien").GetComponent<Text>().text = _toPrettyString(gamePlayerInfos[i]["money"].AsLong);
                        lstPlayer[i].GetComponent<PlayerObj>().nickname = gamePlayerInfos[i]["nickname"];
                        lstPlayer[i].GetComponent<PlayerObj>().isBanker = gamePlayerInfos[i]["isBanker"].AsInt;
                    }

                    // The button layout depends only on the local isBanker and is applied once per
                    // entry in the loop. No ready countdown starts on join; the ready button is
                    // simply shown.
                    if (isBanker == 1)
                    {
                        if (buttonReady != null)
                        {
                            buttonReady.SetActive(false);
                        }
                        if (buttonBatDau != null)
                        {
                            buttonBatDau.SetActive(true);
                        }
                    }
                    else
                    {
                        if (buttonReady != null)
                        {
                            buttonReady.SetActive(true);
                        }
                        if (buttonBatDau != null)
                        {
                            buttonBatDau.SetActive(false);
                        }
                    }
                }
            }
            UIManager.instance.ActiveObject(UIManager.instance.panel_3cay);
        }
        else
        {
            // Any non-zero status leaves the room picker up and shows the server's message.
            UIManager.instance.ActiveObject(UIManager.instance.panelDialog);
            UIManager.instance.txtLog.text = data[1]["message"];
        }
    }

    private void OnGameStart(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;
        JSONNode data = JSON.Parse(packet.ToString());

        // The reply only goes through the null check. Dealing starts in OnGameUpdateSection once
        // the state reads 1.
        if (data == null)
        {
            return;
        }

    }

    private void OnGameStartNotify(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;
        JSONNode data = JSON.Parse(packet.ToString());
        if (data == null)
        {
            // Error: data or params
            return;
        }

        // Clears the dialog log and the timer text once the server announces the start.
        UIManager.instance.txtLog.text = string.Empty;
        txtTimer.text = string.Empty;
    }

    private void OnGameLeaveRoom(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;
        JSONNode data = JSON.Parse(packet.ToString());
        // The confirm panel and loading are hidden whatever the reply says.
        if (UIManager.instance.panelLeaveRoom != null)
        {
            DeActiveObject(UIManager.instance.panelLeaveRoom);
        }

        if (UIManager.instance.panelLoading != null)
        {
            DeActiveObject(UIManager.instance.panelLoading);
        }

    }

    private void OnGameReady(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;
        JSONNode data = JSON.Parse(packet.ToString());
        // Setting isReadyPlayer ends the ready countdown on its next check, and the server's
        // status is not read.
        isReadyPlayer = true;
        if (buttonReady != null)
        {
            buttonReady.SetActive(false);
        }
        // The banker's timer text is left alone; StartCountdownReady writes its own text for the
        // banker.
        if (isBanker == 0)
        {
            txtTimer.text = "Chờ chủ phòng bắt đầu...";
        }
    }

    private void OnGameChangeBet(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;
        JSONNode data = JSON.Parse(packet.ToString());
    }

    private void OnGameKickRoom(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;

        JSONNode data = JSON.Parse(packet.ToString());

        if (data == null)
        {
            // Error: data or params
            return;
        }

        // The kick panel is shown with the server's message whatever the status.
        int status = data[1]["status"].AsInt;
        if (UIManager.instance.panelKickRoom != null)
        {
            ActiveObject(UIManager.instance.panelKickRoom);
        }
        if (UIManager.instance.txtLogKickRoom != null)
        {
            UIManager.instance.txtLogKickRoom.text = data[1]["message"];
        }
    }

    // den khi nguoi khac thay doi trang thai phong
    private void OnGameUpdateSection(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;
        // Loading is hidden before the parse, so it closes even if the packet fails to parse.
        if (UIManager.instance.panelLoading != null)
        {
            DeActiveObject(UIManager.instance.panelLoading);
        }

        JSONNode data = JSON.Parse(packet.ToString());

        if (data == null)
        {
            return;
        }
        // Spectators ignore room updates until OnGameFinish clears isDangXem.
        if (isDangXem) return;
        JSONNode gamePlayerInfos = data[1]["gamePlayerInfos"];
        // The first player entry supplies the local flags that gate buttons and countdowns.
        overTurn = gamePlayerInfos[0]["overturn"].AsInt;
        gameState = data[1]["state"].AsInt;
        isBanker = gamePlayerInfos[0]["isBanker"].AsInt;
        isReadyAll = data[1]["isReadyAll"].AsInt;

        if (isBanker == 1)
        {
            if (buttonReady != null)
            {
                buttonReady.SetActive(false);
            }
            if (buttonBatDau != null)
            {
                buttonBatDau.SetActive(true);
            }

            // The banker's start button is shown only once everyone is ready. Then the ready
            // countdown is replaced by a fresh start countdown, and a repeat update restarts the
            // count.
            if (isReadyAll == 0)
            {
                if (buttonBatDau == null)
                {
                    return;
                }
                buttonBatDau.SetActive(false);
            }
            else
            {
                if (buttonBatDau == null)
                {
                    return;
                }
                buttonBatDau.SetActive(true);
                if (countdownReady != null) StopCoroutine(countdownReady);
                Countdown_Start();
            }
        }
        else
        {
            // A non-banker's ready button is shown on every update. Later lines hide it while a
            // round is in play or after the player has readied.
            if (buttonReady != null)
            {
                buttonReady.SetActive(true);    //set nut sang
            }
            if (buttonBatDau != null)
            {
                buttonBatDau.SetActive(false);
            }

            if (isReadyAll == 1)
            {
                txtTimer.text = "Chờ chủ phòng bắt đầu...";
            }
        }


        for (int i = _index; i < gamePlayerInfos.Count; i++)    //danh sach trong gamePlayerInfos
        {
            _index += 1;
            // An entry with a real money value is an occupied seat. Its name, formatted money and
            // banker mark are copied to seat i.
            if (gamePlayerInfos[i]["money"] != null && gamePlayerInfos[i]["money"] != "null")
            {
                JSONNode cardInfos = gamePlayerInfos[i]["cardInfos"];


                if (lstPlayer[i] == null)
                {
                    return;
                }

                lstPlayer[i].SetActive(true);
                lstPlayer[i].transform.Find("Ten").GetComponent<Text>().text = gamePlayerInfos[i]["nickname"];
                lstPlayer[i].transform.Find("Tien").GetComponent<Text>().text = _toPrettyString(gamePlayerInfos[i]["money"].AsLong);

                lstPlayer[i].GetComponent<PlayerObj>().nickname = gamePlayerInfos[i]["nickname"];
                lstPlayer[i].GetComponent<PlayerObj>().isBanker = gamePlayerInfos[i]["isBanker"].AsInt;
                lstPlayer[i].GetComponent<PlayerObj>().SetHostRoom(gamePlayerInfos[i]["isBanker"].AsInt);

                // Cards are revealed only for players who have flipped, while the round is in
                // play. Each "value" picks a sprite from lstCard, so values 3, 17 and 40 show
                // lstCard[3], lstCard[17] and lstCard[40], with the server's "result" text.
                if (gamePlayerInfos[i]["overturn"].AsInt == 1 && gameState == 1)
                {
                    if (lstPlayer[i] == null)
                    {
                        return;
                    }

                    if (cardInfos != null)
                    {
                        lstPlayer[i].GetComponent<PlayerObj>().SetCardPlayer
                         (
                             lstCard[cardInfos[0]["value"].AsInt],
                             lstCard[cardInfos[1]["value"].AsInt],
                             lstCard[cardInfos[2]["value"].AsInt],
                             gamePlayerInfos[i]["result"]
                         );
                    }
                }

            }
            else
            {

                // Empty seats are reset and hidden, with a bounds check against lstPlayer.
                if (i < lstPlayer.Count && lstPlayer[i] != null)
                {
                    lstPlayer[i].GetComponent<PlayerObj>().ResetPlayer();
                    lstPlayer[i].SetActive(false);
                }

            }
        }

        // The next update scans the seats from the first entry again.
        _index = 0;

        // Between rounds the timer text is cleared. During a round ShareCard is started on every
        // update, and isShare lets only the first one deal.
        if (gameState == 0)
        {
            txtTimer.text = string.Empty;
        }
        else
        {
            buttonReady.SetActive(false);
            StartCoroutine(ShareCard());
        }

        // A local player the server already lists as ready keeps the ready button hidden.
        if (gameState == 0 && gamePlayerInfos[0]["isReady"].AsInt == 1)
        {
            buttonReady.SetActive(false);
        }

    }

    private void OnGameLatBai(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;
        JSONNode data = JSON.Parse(packet.ToString());

        if (data == null)
        {
            // Error: data or params
            return;
        }
        // Only the status is read. Flipped cards appear through the following section update.
        int status = data[1]["status"].AsInt;
    }

    private void OnGameFinish(Socket socket, Packet packet, params object[] args)
    {
        if (UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_NHAT_AN_TAT && UIManager.instance.gameType != Constant.GAME_TYPE_BA_CAY_CHUONG) return;

        JSONNode data = JSON.Parse(packet.ToString());

        if (data == null)
        {
            return;
        }
        // Clearing isShare lets the next round's first in-play update deal again.
        isShare = false;

        JSONNode gamePlayerInfos = data[1]["gamePlayerInfos"];
        // Each occupied seat gets its new money and its win amount and result type. lstPlayer is
        // indexed here without a bounds check.
        for (int i = 0; i < gamePlayerInfos.Count; i++)
        {
            if (gamePlayerInfos[i]["money"] != null && gamePlayerInfos[i]["money"] != "null")
            {
                lstPlayer[i].transform.Find("Tien").GetComponent<Text>().text = _toPrettyString(gamePlayerInfos[i]["money"].AsLong);
                lstPlayer[i].GetComponent<PlayerObj>().SetResultPlayer(gamePlayerInfos[i]["moneyWin"], gamePlayerInfos[i]["resultType"].AsInt);

            }
        }
        // Resets the round flags to the between-rounds state. Clearing isDangXem lets a former
        // spectator play the next round.
        buttonLatBai.SetActive(false);
        buttonReady.SetActive(false);
        isReadyPlayer = false;
        isReadyAll = 0;
        gameState = 0;
        _time = 11f;
        imgCountDown.gameObject.SetActive(false);
        isDangXem = false;
        txtTimer.text = string.Empty;
        // Starts the ready phase for the next round: a non-banker has 11 seconds to ready before
        // btnReady is sent automatically.
        Countdown_Ready();
    }
    #endregion
    private void ActiveObject(GameObject _g)
    {
        // Shows a panel: active, and back at the local origin. It must carry a RectTransform.
        _g.GetComponent<RectTransform>().localPosition = posEnable;
        _g.SetActive(true);
    }

    private void DeActiveObject(GameObject _g)
    {
        // UIManager shows these panels with SetActive(true) only, so they are hidden the same way.
        _g.SetActive(false);
    }
}
