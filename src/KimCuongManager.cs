/*
 * Runs a mini slot game on a 3×3 grid of cells (indices 0–8, column = index % 3) over a Socket.IO
 * connection. The player picks up to 20 lines and a room, and btnQuay sends mini_kim_cuong_start.
 * OnGameStart applies the server's symbols and starts the Quay coroutine, which scrolls three fake
 * reels, reveals the real cells column by column, highlights winning lines and shows the win
 * amount. Shared flags pace this cycle: isGame is true from the request until the reels stop,
 * isXong is false until the whole result display ends, and Update uses isTuQuay with isXong to
 * fire the next automatic spin two seconds after the last one finishes. ChangeRoom and ChangeBet
 * pick roomType (0 or 1) and roomId (0–2), update button textures and call JoinRoom, which resets
 * the table, retargets the jackpot tween and requests free spins; history pages are rendered when
 * mini_kim_cuong_play_history answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BestHTTP.SocketIO;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using SimpleJSON;

public class KimCuongManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by the symbol numbers in the server's slotMachines array, so it needs an entry for
    /// every symbol value the server can send.
    /// </summary>
    public List<Sprite> diamondImage;
    /// <summary>
    /// The nine result cells; cell i sits in column i % 3 and row i / 3, so column 0 is cells 0, 3
    /// and 6 and is covered by scrollFake0 while it spins.
    /// </summary>
    public List<GameObject> diamondElement;
    /// <summary>
    /// The 20 line buttons; child 1 of each is the highlight for a winning line, and each carries
    /// an InfoNumberElement holding its selected state.
    /// </summary>
    public List<GameObject> btnDuongElement;
    /// <summary>
    /// True means roomType 0; ChangeRoom flips it before choosing the type, so the first call moves
    /// to roomType 1.
    /// </summary>
    private bool isChangeRoomType = true;
    /// <summary>
    /// Auto spin flag, read by Update to schedule spins and by Quay, which skips the per-line
    /// showcase and leaves the spin button's colour untouched while it is set.
    /// </summary>
    private bool isTuQuay;
    /// <summary>
    /// Fast mode: Quay runs 50 frames instead of 100 and stops the columns earlier.
    /// </summary>
    private bool isQuayNhanh;
    /// <summary>
    /// False from the moment btnQuay sends a spin until Quay's whole result display ends; Update
    /// only counts toward an auto spin while it is true.
    /// </summary>
    private bool isXong = true;

    int t, t1, t2, t3;

    /// <summary>
    /// Displayed jackpot amount; updateHuMoney tweens it and Update writes it to txtHu every frame.
    /// </summary>
    private long huMoney;
    /// <summary>
    /// Seconds left before the next auto spin; it only runs down while isXong is true.
    /// </summary>
    private float timer = 2.5f;
    /// <summary>
    /// 0 makes Update fire the next auto spin one frame later instead of waiting on timer; it
    /// becomes 1 after that spin and returns to 0 when auto spin is turned off.
    /// </summary>
    int dem = 0;

    private int roomType;
    /// <summary>
    /// 1 plays the jackpot animation when Quay finishes the reels.
    /// </summary>
    private int result;
    /// <summary>
    /// Set by OnGameStart; a non-zero value is shown as "+amount" once the reels stop.
    /// </summary>
    private long moneyWin;
    /// <summary>
    /// Line indices 0–19 sent to the server as choiceLines; its Count is shown on the bet-lines
    /// button.
    /// </summary>
    public List<int> lstChoiceLines;
    public List<int> lstReceiveChoiceLines;
    /// <summary>
    /// Per-cell strings from the server's winSlot, appended by OnGameStart after btnQuay clears the
    /// list; checkLineElementAndShowAni reads indices 0–8 of it.
    /// </summary>
    public List<string> lstWinSlot;
    /// <summary>
    /// Second set of 20 line toggles inside the bet-lines panel, updated alongside btnDuongElement
    /// by the presets and by Click.
    /// </summary>
    public List<GameObject> panelButtonDongDatCuocElement;
    public List<GameObject> historyElement;
    public TextMeshProUGUI txtHu;
    public GameObject imgNoHu;
    public TextMeshProUGUI txtMoneyWin;

    [Header("Button In Game")]
    public GameObject _btnTuQuay;
    public GameObject _btnDongDatCuoc;
    public GameObject _btnQuay;
    public GameObject _btnChangeRoomType;
    public GameObject _btnQuayNhanh;
    [Header("Button Change Bet")]
    public GameObject[] _btnChangeBet;
    [Header("Scroll Fake")]
    public ScrollRect scrollFake0;
    public ScrollRect scrollFake1;
    public ScrollRect scrollFake2;
    /// <summary>
    /// The four preset buttons; the one at the index passed to a preset method shows its child 0
    /// marker and the other three hide theirs.
    /// </summary>
    public Button[] listBtnDongDatDuoc;
    public Transform content;
    public Sprite temp;
    public GameObject panelFreeSpin;
    public Text txtFreeSpin;
    public GameObject panelEvent;
    public GameObject[] lstRoomEvent;
    public GameObject panelActionHistory;

    /// <summary>
    /// Built by checkLineElementAndShowAni and played back by QuayNhanh; btnQuay clears it for each
    /// spin.
    /// </summary>
    private List<DiamondLineElement> listLineElement = new List<DiamondLineElement>();

    /// <summary>
    /// Registers this component as instance unless instance already compares non-null, in which
    /// case the existing one stays.
    /// </summary>
    private void Awake()
    {
        if (instance != null)
        {
            return;
        }
        instance = this;
    }


    public static KimCuongManager instance = new KimCuongManager();
    void Start()
    {
        // Cells are hidden here, but JoinRoom below makes them visible again.
        for (int i = 0; i < diamondElement.Count; i++)
        {
            diamondElement[i].gameObject.SetActive(false);
        }
        isChangeRoomType = true;
        // JoinRoom sets isTuQuay back to false, so auto spin is off once Start returns.
        isTuQuay = true;
        isQuayNhanh = false;
        t = 100;
        t1 = 70;
        t2 = 40;
        t3 = 10;
        JoinRoom();
        isXong = true;
        dem = 0;
        // Selects all 20 lines and marks preset button 2, so a first spin sends every line.
        ChoseAll(2);

        // StartCoroutine(Quay) is only reached through OnGameStart, so every animated spin depends
        // on this listener.
        Managers.Instance.ClientListenEventFromServer("mini_kim_cuong_start", OnGameStart);
        Managers.Instance.ClientListenEventFromServer("mini_kim_cuong_play_history", OnGamePlayHistory);
    }

    public GameObject panelBtnDuong;

    /// <summary>
    /// Bet level 0–2 within the current roomType; sent with each spin and used to index the jackpot
    /// amounts.
    /// </summary>
    int roomId = 0;
    /// <summary>
    /// Handles the reply to btnQuay. data[1] is the payload object; status 0 means the spin was
    /// accepted, any other status aborts it and restores idle controls.
    /// </summary>
    void OnGameStart(Socket socket, Packet packet, params object[] args)
    {
        // Clears line highlights left from the previous result before the new one is applied.
        for (int j = 0; j < btnDuongElement.Count; j++)
        {
            btnDuongElement[j].transform.GetChild(1).gameObject.SetActive(false);

        }
        JSONNode data = JSON.Parse(packet.ToString());
        Utils.showLog(data[1].ToString());
        int status = data[1]["status"].AsInt;
        if (status == 0)
        {
            // Real cells are hidden so the fake reels show; Quay re-enables them column by column.
            for (int i = 0; i < diamondElement.Count; i++)
            {
                diamondElement[i].gameObject.SetActive(false);
            }

            JSONNode slotMachines = data[1]["slotMachines"];
            JSONNode winSlot = data[1]["winSlot"];
            JSONNode linesWin = data[1]["linesWin"];
            result = data[1]["result"].AsInt;
            moneyWin = data[1]["moneyWin"].AsLong;



            // A missing freeSpin object and a count of 0 or less both hide the panel and show 0.
            if (data[1]["freeSpin"] != null)
            {
                int freespin = data[1]["freeSpin"]["count"].AsInt;

                Utils.showLog(freespin.ToString());
                if (freespin > 0)
                {
                    panelFreeSpin.gameObject.SetActive(true);
                    txtFreeSpin.text = freespin + "";
                }
                else
                {
                    panelFreeSpin.gameObject.SetActive(false);
                    txtFreeSpin.text = 0 + "";
                }
            }
            else
            {
                panelFreeSpin.gameObject.SetActive(false);
                txtFreeSpin.text = 0 + "";
            }

            // Each server value picks a sprite, e.g. slotMachines [3, 0, …] gives cell 0
            // diamondImage[3] and cell 1 diamondImage[0]; cells past slotMachines.Count keep their
            // previous sprite.
            for (int i = 0; i < slotMachines.Count; i++)
            {
                diamondElement[i].GetComponent<Image>().sprite = diamondImage[slotMachines[i].AsInt];
            }
            for (int i = 0; i < winSlot.Count; i++)
            {
                lstWinSlot.Add(winSlot[i]);
            }
            // Builds listLineElement from lstReceiveChoiceLines before the reels start; Quay
            // itself highlights from linesWin.
            checkLineElementAndShowAni();
            StartCoroutine(Quay(linesWin));
        }
        else
        {
            // Rejected spin: money is refreshed, auto spin stops, the server message goes to both
            // the dialog and the alert, and the controls return to the idle state JoinRoom also
            // sets.
            GameManager.instance.updateMoney();
            isXong = true;
            isTuQuay = false;
            UIManager.instance.txtLog.text = data[1]["message"];
            UIManager.instance.ActiveObject(UIManager.instance.panelDialog);

            ProfileUser.Instance.showAlertInfomationPanel(data[1]["message"]);

            _btnTuQuay.GetComponent<Button>().enabled = true;
            _btnQuay.GetComponent<Button>().enabled = true;

            for (int i = 0; i < diamondElement.Count; i++)
            {
                diamondElement[i].gameObject.SetActive(true);
            }
            scrollFake0.gameObject.SetActive(false);
            scrollFake1.gameObject.SetActive(false);
            scrollFake2.gameObject.SetActive(false);
            _btnQuay.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

            _btnTuQuay.transform.GetChild(0).gameObject.SetActive(false);
            _btnQuay.GetComponent<Button>().enabled = true;
            _btnDongDatCuoc.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            _btnDongDatCuoc.GetComponent<Button>().enabled = true;

        }

    }

    public int pageHistoryKC = 1;

    /// <summary>
    /// Fills the history panel opened by getKimCuongPlayHistory; the content is cleared for any
    /// status, so a failed reply leaves it empty.
    /// </summary>
    void OnGamePlayHistory(Socket socket, Packet packet, params object[] args)
    {
        JSONNode data = JSON.Parse(packet.ToString());
        Utils.showLog(data[1].ToString());
        int status = data[1]["status"].AsInt;
        UIManager.instance._ClearContent(contentHistory);
        if (status == 0)
        {
            JSONNode miniKimCuongPlayHistories = data[1]["miniKimCuongPlayHistories"];

            // Paging buttons are shown or hidden from the reply together with pageHistoryKC.
            GameManager.instance.logicHideShowBtnNextBack(data[1], panelActionHistory, pageHistoryKC);

            int cont = miniKimCuongPlayHistories.Count - lstSlotHistoryElement.Count;

            for (int i = 0; i < miniKimCuongPlayHistories.Count; i++)
            {
                GameObject g = Instantiate<GameObject>(SlotHitoryElement);
                g.transform.SetParent(contentHistory.transform);
                g.transform.localScale = Vector3.one;
                // Alternating row colours: even rows get (4, 31, 57), odd rows (3, 23, 43).
                if (i % 2 != 0)
                {
                    g.GetComponent<Image>().color = new Color32(3, 23, 43, 255);
                }
                else
                {
                    g.GetComponent<Image>().color = new Color32(4, 31, 57, 255);
                }
                // Local z is forced to 0 after reparenting so the row lies in the panel's plane.
                Vector3 pos = g.transform.localPosition;
                g.transform.localPosition = new Vector3(pos.x, pos.y, 0);
                g.transform.Find("phien").GetComponent<Text>().text = miniKimCuongPlayHistories[i]["session"];
                // The stake is bet times the number of lines, e.g. bet 1000 on 20 lines gives
                // 20000 before formatting.
                g.transform.Find("tiendat").GetComponent<Text>().text = GameManager.instance._toPrettyString(miniKimCuongPlayHistories[i]["bet"].AsLong * miniKimCuongPlayHistories[i]["numberLineChoiced"].AsLong);
                g.transform.Find("time").GetComponent<Text>().text = miniKimCuongPlayHistories[i]["time"];
                g.transform.Find("result").GetComponent<Text>().text = miniKimCuongPlayHistories[i]["result"];
                g.transform.Find("nhan").GetComponent<Text>().text = GameManager.instance._toPrettyString(miniKimCuongPlayHistories[i]["receiveMoney"].AsLong);
                g.transform.Find("sodu").GetComponent<Text>().text = GameManager.instance._toPrettyString(miniKimCuongPlayHistories[i]["surplusMoney"].AsLong);
            }
        }
    }

    public void updateHuMoney()
    {
        // The amounts come with update_mini_game_room_money; until then the list is empty.
        if (MoneyTopHu.instance.huInfo.miniKimCuongRoom.Count == 0) return;
        // Tweens huMoney from its current value to this room's amount over one second; Update
        // displays every intermediate value.
        DG.Tweening.DOTween.To(
                 () => huMoney,
                 x => huMoney = x,
                 MoneyTopHu.instance.huInfo.miniKimCuongRoom[0][roomId],
                 1f);

    }

    /// <summary>
    /// "{0:#,0}" adds group separators with no leading zero. For example, 1234567 gives
    /// "1,234,567" (the separator comes from the current culture) and 7 gives "7".
    /// </summary>
    public string _toPrettyString(long number)
    {
        string _str = string.Empty;
        // Zero takes its own branch and yields "0"; negative values keep their sign, e.g. -1500
        // gives "-1,500".
        if (number != 0)
        {
            _str = string.Format("{0:#,0}", (number));
        }
        else
        {
            _str = "0";
        }
        return _str.Trim();
    }
    /// <summary>
    /// Values other than 0, 1 or 2 fall back to room 0. The selected button copies its texture from
    /// child 0/0 and the others from child 0/1 (child 1/0 and 1/1 in room type 0, as ChangeRoom
    /// sets them). JoinRoom then resets the table for the new room.
    /// </summary>
    public void ChangeBet(int numberbtn)
    {
        switch (numberbtn)
        {
            case 0:
                roomId = 0;
                break;
            case 1:
                roomId = 1;
                break;
            case 2:
                roomId = 2;
                break;
            default:
                roomId = 0;
                break;
        }
        // Only roomType 0 and 1 have texture sets here, and ChangeRoom only ever assigns those two
        // values.
        for (int i = 0; i < _btnChangeBet.Length; i++)
        {
            if (roomType == 1)
            {
                if (i == roomId)
                {
                    _btnChangeBet[i].GetComponent<RawImage>().texture = _btnChangeBet[i].transform.GetChild(0).GetChild(0).GetComponent<RawImage>().texture;
                }
                else
                {
                    _btnChangeBet[i].GetComponent<RawImage>().texture = _btnChangeBet[i].transform.GetChild(0).GetChild(1).GetComponent<RawImage>().texture;
                }
            }
            else if (roomType == 0)
            {
                if (i == roomId)
                {
                    _btnChangeBet[i].GetComponent<RawImage>().texture = _btnChangeBet[i].transform.GetChild(1).GetChild(0).GetComponent<RawImage>().texture;

                }
                else
                {
                    _btnChangeBet[i].GetComponent<RawImage>().texture = _btnChangeBet[i].transform.GetChild(1).GetChild(1).GetComponent<RawImage>().texture;
                }
            }
        }
        JoinRoom();
    }

    /// <summary>
    /// Switches between roomType 0 and 1 while keeping roomId. Every bet button first gets the
    /// selected texture of the new set, then ChangeBet(roomId) puts the unselected texture back on
    /// the others and rejoins the room.
    /// </summary>
    public void ChangeRoom()
    {
        isChangeRoomType = !isChangeRoomType;
        if (isChangeRoomType)
        {
            roomType = 0;

            // Child 1 of the room-type button is visible for roomType 0 and child 0 for roomType
            // 1.
            _btnChangeRoomType.transform.GetChild(1).gameObject.SetActive(true);
            _btnChangeRoomType.transform.GetChild(0).gameObject.SetActive(false);;
            for (int i = 0; i < _btnChangeBet.Length; i++)
            {
                _btnChangeBet[i].GetComponent<RawImage>().texture = _btnChangeBet[i].transform.GetChild(1).GetChild(0).GetComponent<RawImage>().texture;
            }
        }
        else
        {
            roomType = 1;
            _btnChangeRoomType.transform.GetChild(1).gameObject.SetActive(false);
            _btnChangeRoomType.transform.GetChild(0).gameObject.SetActive(true);
            for (int i = 0; i < _btnChangeBet.Length; i++)
            {
                _btnChangeBet[i].GetComponent<RawImage>().texture = _btnChangeBet[i].transform.GetChild(0).GetChild(0).GetComponent<RawImage>().texture;
            }
        }
        ChangeBet(roomId);
    }
    /// <summary>
    /// Refreshes the jackpot label each frame and runs the auto-spin timer.
    /// </summary>
    private void Update()
    {

        if (txtHu != null)
        {
            txtHu.SetText(_toPrettyString(huMoney));
        }
        if (isTuQuay == true || isQuayNhanh == true)
        {
            // Example: with auto on and dem 0, this frame sets timer to 0 and the next frame spins
            // (0 - deltaTime < 0); timer is then 2 and, once the spin's display ends and isXong is
            // true again, it runs down two seconds before the next btnQuay.
            if (isTuQuay == true && isXong == true)
            {
                timer -= Time.deltaTime;
                if (dem == 0)
                {
                    timer = 0;
                    dem++;
                }
                else if (timer < 0)
                {
                    // btnQuay with no lines selected turns isTuQuay off, which ends the auto loop.
                    btnQuay();
                    timer = 2f;
                }
            }
            else
            if (isTuQuay == true && isQuayNhanh == true && isXong == true)
            {
                timer -= Time.deltaTime;
                if (dem == 0)
                {
                    timer = 0;
                    dem++;
                }
                else if (timer < 0)
                {
                    btnQuay();
                    timer = 1f;
                }
            }
        }
    }

    /// <summary>
    /// Puts the table in its idle state: auto spin off, no spin in flight, reels stopped and
    /// hidden, and real cells and controls enabled, then asks for the room's free spins. Start and
    /// every ChangeBet call it.
    /// </summary>
    public void JoinRoom()
    {
        isTuQuay = false;
        isXong = true;
        // Stop flags are cleared so the next Quay starts with all three columns spinning.
        isScroll_0 = 0;
        isScroll_1 = 0;
        isScroll_2 = 0;
        scrollFake0.gameObject.SetActive(false);
        scrollFake1.gameObject.SetActive(false);
        scrollFake2.gameObject.SetActive(false);
        for (int i = 0; i < diamondElement.Count; i++)
        {
            diamondElement[i].gameObject.SetActive(true);
        }
        _btnQuay.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

        _btnTuQuay.transform.GetChild(0).gameObject.SetActive(false);
        _btnQuay.GetComponent<Button>().enabled = true;
        _btnDongDatCuoc.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        _btnDongDatCuoc.GetComponent<Button>().enabled = true;

        // The jackpot display moves toward the new room's amount.
        updateHuMoney();
        DoProgress.instance.getFreeSpinGame(Constant.GAME_TYPE_MINI_KIM_CUONG, roomId);
    }

    /// <summary>
    /// Parses a free spin and jackpot event reply for this game. Event room objects are first
    /// scaled to zero; when jackpotEventInfos is present it goes to
    /// GameManager.checkRenderEventMiniGame, otherwise the event panel is hidden. A non-zero status
    /// leaves the objects at zero scale and the panels unchanged.
    /// </summary>
    public void slot35_get_free_spin(Socket socket, Packet packet, params object[] args)
    {
        JSONNode data = JSON.Parse(packet.ToString());
        Utils.showLog(data[1].ToString());
        for (int i = 0; i < lstRoomEvent.Length; i++)
        {
            lstRoomEvent[i].transform.localScale = new Vector3(0, 0, 0);
        }
        if (data[1]["status"].AsInt == 0)
        {
            if (data[1]["freeSpin"] != null)
            {
                int freespin = data[1]["freeSpin"]["count"].AsInt;

                Utils.showLog(freespin.ToString());
                if (freespin > 0)
                {
                    panelFreeSpin.gameObject.SetActive(true);
                    txtFreeSpin.text = freespin + "";
                }
                else
                {
                    panelFreeSpin.gameObject.SetActive(false);
                    txtFreeSpin.text = 0 + "";
                }
            }
            else
            {
                panelFreeSpin.gameObject.SetActive(false);
                txtFreeSpin.text = 0 + "";
            }
            if (data[1]["jackpotEventInfos"] != null)
            {
                panelEvent.SetActive(true);
                GameManager.instance.checkRenderEventMiniGame(data[1]["jackpotEventInfos"], lstRoomEvent);
            }
            else
            {
                panelEvent.SetActive(false);
            }
        }

    }
    public void ChoseAll(int index)
    {
        lstChoiceLines.Clear();
        for (int i = 0; i < 20; i++)
        {
            // isChoice is set on each view before its Click call; every preset follows this
            // pattern.
            btnDuongElement[i].GetComponent<InfoNumberElement>().isChoice = true;
            btnDuongElement[i].GetComponent<InfoNumberElement>().Click();
            panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().isChoice = true;
            panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().Click();
            lstChoiceLines.Add(i);
        }

        for (int i = 0; i <= 3; i++)
        {
            if (i == index)
            {
                listBtnDongDatDuoc[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                listBtnDongDatDuoc[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        _btnDongDatCuoc.transform.GetChild(0).GetComponent<Text>().text = lstChoiceLines.Count + "";
    }
    /// <summary>
    /// Clears all 20 lines, so the count label reads 0.
    /// </summary>
    public void RemoveAll(int index)
    {
        lstChoiceLines.Clear();
        for (int i = 0; i < 20; i++)
        {
            btnDuongElement[i].GetComponent<InfoNumberElement>().isChoice = false;
            btnDuongElement[i].GetComponent<InfoNumberElement>().Click();
            panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().isChoice = false;
            panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().Click();
        }
        for (int i = 0; i <= 3; i++)
        {
            if (i == index)
            {
                listBtnDongDatDuoc[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                listBtnDongDatDuoc[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        _btnDongDatCuoc.transform.GetChild(0).GetComponent<Text>().text = lstChoiceLines.Count + "";
    }

    /// <summary>
    /// Selects the odd indices 1, 3, …, 19 and clears the even ones, so lstChoiceLines holds 10
    /// lines and the label reads 10.
    /// </summary>
    public void ChoseChan(int index)
    {
        lstChoiceLines.Clear();
        for (int i = 0; i < 20; i++)
        {
            if (i % 2 == 1)
            {
                btnDuongElement[i].GetComponent<InfoNumberElement>().isChoice = true;
                btnDuongElement[i].GetComponent<InfoNumberElement>().Click();
                panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().isChoice = true;
                panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().Click();
                lstChoiceLines.Add(i);
            }
            else
            {
                btnDuongElement[i].GetComponent<InfoNumberElement>().isChoice = false;
                btnDuongElement[i].GetComponent<InfoNumberElement>().Click();
                panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().isChoice = false;
                panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().Click();
            }
        }
        for (int i = 0; i <= 3; i++)
        {
            if (i == index)
            {
                listBtnDongDatDuoc[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                listBtnDongDatDuoc[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        _btnDongDatCuoc.transform.GetChild(0).GetComponent<Text>().text = lstChoiceLines.Count + "";
    }
    /// <summary>
    /// Selects the even indices 0, 2, …, 18 and clears the odd ones; lstChoiceLines holds 10 lines
    /// and the label reads 10.
    /// </summary>
    public void ChoseLe(int index)
    {
        lstChoiceLines.Clear();
        for (int i = 0; i < 20; i++)
        {
            if (i % 2 == 0)
            {
                btnDuongElement[i].GetComponent<InfoNumberElement>().isChoice = true;
                btnDuongElement[i].GetComponent<InfoNumberElement>().Click();
                panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().isChoice = true;
                panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().Click();
                lstChoiceLines.Add(i);
            }
            else
            {
                btnDuongElement[i].GetComponent<InfoNumberElement>().isChoice = false;
                btnDuongElement[i].GetComponent<InfoNumberElement>().Click();
                panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().isChoice = false;
                panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().Click();
            }
        }
        for (int i = 0; i <= 3; i++)
        {
            if (i == index)
            {
                listBtnDongDatDuoc[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                listBtnDongDatDuoc[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        _btnDongDatCuoc.transform.GetChild(0).GetComponent<Text>().text = lstChoiceLines.Count + "";
    }

    /// <summary>
    /// Starts one spin, from the spin button or Update's auto timer. With no line chosen it shows
    /// an alert and returns everything to idle, auto spin included; otherwise it marks the spin in
    /// flight (isXong false, isGame true) and sends roomId and choiceLines. Money updates are
    /// locked in both cases.
    /// </summary>
    public void btnQuay()
    {
        // Cleared here so line data from the previous spin cannot be replayed.
        listLineElement.Clear();
        if (lstChoiceLines.Count == 0)
        {
            ProfileUser.Instance.showAlertInfomationPanel("Bạn chưa chọn Line");
            isXong = true;
            isTuQuay = false;
            _btnTuQuay.GetComponent<Button>().enabled = true;
            _btnQuay.GetComponent<Button>().enabled = true;

            for (int i = 0; i < diamondElement.Count; i++)
            {
                diamondElement[i].gameObject.SetActive(true);
            }
            scrollFake0.gameObject.SetActive(false);
            scrollFake1.gameObject.SetActive(false);
            scrollFake2.gameObject.SetActive(false);
            _btnQuay.GetComponent<Image>().color = new Color32(255, 255, 255, 255);

            _btnTuQuay.transform.GetChild(0).gameObject.SetActive(false);
            _btnQuay.GetComponent<Button>().enabled = true;
            _btnDongDatCuoc.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            _btnDongDatCuoc.GetComponent<Button>().enabled = true;

            isGame = false;
        }
        else
        {
            isXong = false;
            // Cleared before the request because OnGameStart appends the new winSlot values to
            // lstWinSlot.
            lstReceiveChoiceLines.Clear();
            lstWinSlot.Clear();
            // Child 0 is the in-progress marker Quay hides when the reels stop; the auto button
            // stays enabled so auto spin can be switched off mid-spin.
            _btnQuay.transform.GetChild(0).gameObject.SetActive(true);
            _btnQuay.GetComponent<Button>().enabled = false;
            _btnTuQuay.GetComponent<Button>().enabled = true;
            _btnDongDatCuoc.GetComponent<Button>().enabled = false;
            for (int i = 0; i < diamondElement.Count; i++)
            {
                diamondElement[i].transform.localScale = new Vector3(1, 1, 1);
                diamondElement[i].transform.rotation = new Quaternion(0, 0, 0, 0);
            }

            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("roomId", roomId);
            data.Add("choiceLines", lstChoiceLines);
            isGame = true;
            Managers.Instance.ClientSendEventToServer("mini_kim_cuong_start", data);
        }
        GameManager.instance._lockUpdateMoney();
    }
    /// <summary>
    /// Toggles one line in both toggle sets. Deselecting removes the index from lstChoiceLines and
    /// selecting appends it, so the list keeps click order: from all 20 selected, clicking 5 twice
    /// gives [0–4, 6–19, 5].
    /// </summary>
    public void Click(int index)
    {
        for (int i = 0; i < btnDuongElement.Count; i++)
        {
            if (i == index)
            {
                if (btnDuongElement[i].GetComponent<InfoNumberElement>().isChoice == true)
                {
                    btnDuongElement[i].GetComponent<InfoNumberElement>().isChoice = false;
                    btnDuongElement[i].GetComponent<InfoNumberElement>().Click();
                    for (int j = 0; j < lstChoiceLines.Count; j++)
                    {
                        if (lstChoiceLines[j] == index)
                        {
                            lstChoiceLines.RemoveAt(j);
                        }
                    }
                }
                else
                {
                    btnDuongElement[i].GetComponent<InfoNumberElement>().isChoice = true;
                    btnDuongElement[i].GetComponent<InfoNumberElement>().Click();
                    lstChoiceLines.Add(index);
                }
            }
        }
        // The bet-panel view flips from its own isChoice, independent of the line button above.
        for (int i = 0; i < panelButtonDongDatCuocElement.Count; i++)
        {
            if (i == index)
            {
                if (panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().isChoice == true)
                {
                    panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().isChoice = false;
                    panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().Click();

                }
                else
                {
                    panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().isChoice = true;
                    panelButtonDongDatCuocElement[i].GetComponent<InfoNumberElement>().Click();

                }
            }
        }
        _btnDongDatCuoc.transform.GetChild(0).GetComponent<Text>().text = lstChoiceLines.Count + "";
    }
    /// <summary>
    /// Turning auto spin on disables the manual spin button. Turning it off resets dem so that the
    /// next time it is turned on, it spins immediately. A spin whose reels still turn keeps its
    /// guards and its disabled spin button until Quay ends it.
    /// </summary>
    public void btnTuQuay()
    {
        isTuQuay = !isTuQuay;
        if (!isGame || isXong)
        {
            isXong = true;
            isGame = false;
        }
        if (isTuQuay)
        {
            _btnTuQuay.transform.GetChild(0).gameObject.SetActive(true);
            _btnQuay.GetComponent<Button>().enabled = false;
        }
        else
        {
            dem = 0;
            _btnTuQuay.transform.GetChild(0).gameObject.SetActive(false);
            _btnQuay.GetComponent<Button>().enabled = !isGame;

        }
    }
    /// <summary>
    /// Toggles fast mode and its child 0 marker. Quay picks 50 or 100 frames from isQuayNhanh when
    /// it starts but reads it every frame for the column stop points.
    /// </summary>
    public void btnQuayNhanh()
    {
        isQuayNhanh = !isQuayNhanh;
        if (isQuayNhanh == true)
        {
            t = 100;
            t1 = 70;
            t2 = 40;
            t3 = 10;
            _btnQuayNhanh.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            t = 50;
            t1 = 40;
            t2 = 20;
            t3 = 10;
            _btnQuayNhanh.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    public void btnDongDatCuoc()
    {
        panelDongDatCuoc.SetActive(true);
    }


    /// <summary>
    /// Shows a panel by moving it to (0, 0, 0); the object stays active.
    /// </summary>
    private void ActiveObject(GameObject _g)
    {
        _g.GetComponent<RectTransform>().localPosition = posEnable;
    }

    /// <summary>
    /// Hides a panel by moving it 2000 units up, off screen; the object stays active.
    /// </summary>
    private void DeActiveObject(GameObject _g)
    {
        _g.GetComponent<RectTransform>().localPosition = posDisable;
    }

    Vector3 posEnable = new Vector3(0, 0, 0);
    Vector3 posDisable = new Vector3(0, 2000, 0);
    /// <summary>
    /// Requests the player's own history (no nickname) for the current roomType and page.
    /// </summary>
    public void btnHistory()
    {
        getKimCuongPlayHistory(null);
    }


    [Header("Panel In Game")]
    public GameObject panelDongDatCuoc, panelHistory, panelHelp;
    public GameObject contentHistory;

    /// <summary>
    /// A nickname request always sends roomType 0; without one the current roomType is sent. The
    /// panel opens at once and fills when OnGamePlayHistory receives the reply.
    /// </summary>
    public void getKimCuongPlayHistory(string nickname)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        if (nickname != null)
        {
            data.Add("nickname", nickname);
            data.Add("roomType", 0);
        }
        else
        {
            data.Add("roomType", roomType);
        }
        data.Add("page", pageHistoryKC);

        Managers.Instance.ClientSendEventToServer("mini_kim_cuong_play_history", data);
        GameManager.instance.panelHistoryKimCuong.SetActive(true);
    }

    public void btnHelp()
    {
        panelHelp.SetActive(true);
    }

    /// <summary>
    /// Closes the given panel, resetting the history page to 1 and clearing win text and line
    /// highlights. Closing PanelKimCuong also leaves the server room and stops running coroutines,
    /// so an interrupted Quay skips its closing steps.
    /// </summary>
    public void Close(GameObject obj)
    {
        pageHistoryKC = 1;
        txtMoneyWin.gameObject.SetActive(false);
        for (int j = 0; j < btnDuongElement.Count; j++)
        {
            btnDuongElement[j].transform.GetChild(1).gameObject.SetActive(false);
        }
        obj.SetActive(false);
        if (obj.name == "PanelKimCuong")
        {

            Dictionary<string, object> data = new Dictionary<string, object>();
            Managers.Instance.ClientSendEventToServer("mini_kim_cuong_leave_room", data);

            StopAllCoroutines();
            // Reels stopped here no longer turn, so btnTuQuay may clear isXong again.
            isGame = false;
            _btnTuQuay.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public GameObject SlotHitoryElement;
    public GameObject ItemHistory;
    public List<GameObject> lstSlotHistoryElement;

    /// <summary>
    /// Clears and hides every pooled row in lstSlotHistoryElement; the rows OnGamePlayHistory
    /// instantiates are not added to this list.
    /// </summary>
    public void ClearHistory()
    {
        for (int i = 0; i < lstSlotHistoryElement.Count; i++)
        {
            lstSlotHistoryElement[i].GetComponent<HistoryElement>().Clear();
            lstSlotHistoryElement[i].SetActive(false);
        }
    }
    /// <summary>
    /// Frames left in the current reel run; shared by Quay and QuayNhanh.
    /// </summary>
    private float currCountdownValue;
    /// <summary>
    /// Per-column stop flags: 0 keeps the fake reel scrolling, 1 hides it and shows that column's
    /// real cells.
    /// </summary>
    private int isScroll_0;
    private int isScroll_1;
    private int isScroll_2;

    /// <summary>
    /// Plays one spin result; the countdownValue argument is replaced by 50 frames in fast mode and
    /// 100 otherwise. Each loop pass is one frame and columns stop left to right; then it shows win
    /// lines, re-enables controls, shows the amount and jackpot, walks each win line when auto spin
    /// is off, and finally sets isXong true and refreshes money.
    /// </summary>
    private IEnumerator Quay(JSONNode _winLines, float countdownValue = 100)
    {
        if (isQuayNhanh == true)
        {
            countdownValue = 50;
        }
        else
        {
            countdownValue = 100;
        }
        scrollFake0.gameObject.SetActive(true);
        scrollFake1.gameObject.SetActive(true);
        scrollFake2.gameObject.SetActive(true);
        currCountdownValue = countdownValue;
        while (currCountdownValue > 0)
        {
            if (isScroll_0 == 0)
            {
                // Position drops by 1.5 × deltaTime a frame and wraps to 1 at 0; at 60 fps that is
                // 0.025 a frame, one full pass in about 40 frames.
                if (scrollFake0.verticalNormalizedPosition > 0)
                    scrollFake0.verticalNormalizedPosition -= Time.deltaTime * 1.5f;
                else
                    scrollFake0.verticalNormalizedPosition = 1;
            }
            else
            {
                if (scrollFake0.gameObject.activeSelf == true)
                {
                    scrollFake0.gameObject.SetActive(false);
                }
                for (int i = 0; i <= 6; i += 3)
                {
                    diamondElement[i].SetActive(true);
                }
            }
            if (isScroll_1 == 0)
            {
                if (scrollFake1.verticalNormalizedPosition > 0)
                    scrollFake1.verticalNormalizedPosition -= Time.deltaTime * 1.5f;
                else
                    scrollFake1.verticalNormalizedPosition = 1;
            }
            else
            {
                if (scrollFake1.gameObject.activeSelf == true)
                {
                    scrollFake1.gameObject.SetActive(false);
                }
                for (int i = 1; i <= 7; i += 3)
                {
                    diamondElement[i].SetActive(true);
                }
            }
            if (isScroll_2 == 0)
            {
                if (scrollFake2.verticalNormalizedPosition > 0)
                    scrollFake2.verticalNormalizedPosition -= Time.deltaTime * 1.5f;
                else
                    scrollFake2.verticalNormalizedPosition = 1;
            }
            else
            {
                if (scrollFake2.gameObject.activeSelf == true)
                {
                    scrollFake2.gameObject.SetActive(false);
                }
                for (int i = 2; i <= 8; i += 3)
                {
                    diamondElement[i].SetActive(true);
                }

                // Highlights only go on once column 2 stops, which is last in both modes, so they
                // appear after all real cells are visible; each entry's line field indexes
                // btnDuongElement.
                for (int i = 0; i < _winLines.Count; i++)
                {
                    btnDuongElement[_winLines[i]["line"].AsInt].transform.GetChild(1).gameObject.SetActive(true);

                }

            }

            yield return new WaitForEndOfFrame();
            currCountdownValue--;

            // Stop points test the value after the decrement and take effect on the next pass.
            // Fast: columns 0, 1 and 2 stop after 25, 30 and 40 of 50 frames. Normal: after 25, 35
            // and 55 of 100 frames.
            if (isQuayNhanh)
            {
                if (currCountdownValue <= 10)
                {
                    isScroll_2 = 1;
                }
                if (currCountdownValue <= 20)
                {
                    isScroll_1 = 1;
                }
                if (currCountdownValue <= 25)
                {
                    isScroll_0 = 1;
                }
            }
            else
            {
                if (currCountdownValue <= 45)
                {
                    isScroll_2 = 1;
                }
                if (currCountdownValue <= 65)
                {
                    isScroll_1 = 1;
                }
                if (currCountdownValue <= 75)
                {
                    isScroll_0 = 1;
                }

            }

        }
        // panelBtnDuong appears only when linesWin is non-empty.
        if (_winLines.Count > 0)
        {
            panelBtnDuong.SetActive(true);
        }
        // Flags are cleared for the next spin before the pause.
        isScroll_0 = 0;
        isScroll_1 = 0;
        isScroll_2 = 0;

        yield return new WaitForSeconds(0.5f);
        // The per-frame highlights from the reel loop are cleared after 0.5 s.
        for (int j = 0; j < btnDuongElement.Count; j++)
        {
            btnDuongElement[j].transform.GetChild(1).gameObject.SetActive(false);

        }

        _btnQuay.transform.GetChild(0).gameObject.SetActive(false);

        // Controls come back and isGame goes false before the showcase; a new btnQuay during the
        // showcase sets isGame true and breaks the loop below.
        _btnTuQuay.GetComponent<Button>().enabled = true;
        _btnQuay.GetComponent<Button>().enabled = true;
        _btnDongDatCuoc.GetComponent<Button>().enabled = true;
        isGame = false;
        if (isTuQuay != true)
        {
            _btnQuay.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        // In auto mode the coroutine waits 1.5 s here so the amount stays visible before isXong
        // lets Update start the next two-second countdown.
        if (moneyWin != 0)
        {
            txtMoneyWin.SetText("+" + Utils._toPrettyString(moneyWin));
            txtMoneyWin.gameObject.SetActive(true);
            txtMoneyWin.GetComponent<Animator>().Play("txtMoneyWin");
            if (isTuQuay == true)
            {
                yield return new WaitForSeconds(1.5f);
            }
        }

        if (result == 1)
        {
            imgNoHu.SetActive(true);
            imgNoHu.GetComponent<Animator>().Play("NoHuKimCuong");
        }
        Debug.Log(isTuQuay + "");
        // Manual mode only: each win line is highlighted and its positions cells (indices into
        // diamondElement, e.g. [0, 4, 8]) play KimCuong for 0.8 s before Rebind resets their
        // animators; three win lines add 2.4 s before isXong becomes true.
        if (isTuQuay != true)
        {
            int i = 0;
            while (i < _winLines.Count)
            {
                if (isGame == true)
                {
                    break;
                }
                JSONNode positions = _winLines[i]["positions"];

                btnDuongElement[_winLines[i]["line"].AsInt].transform.GetChild(1).gameObject.SetActive(true);
                for (int j = 0; j < positions.Count; j++)
                {
                    diamondElement[positions[j].AsInt].GetComponent<Animator>().Play("KimCuong");
                }
                yield return new WaitForSeconds(0.8f);
                for (int j = 0; j < positions.Count; j++)
                {
                    diamondElement[positions[j].AsInt].GetComponent<Animator>().Rebind();
                }
                btnDuongElement[_winLines[i]["line"].AsInt].transform.GetChild(1).gameObject.SetActive(false);

                i++;
            }

        }
        // From here Update may schedule the next auto spin and btnTuQuay treats the spin as
        // finished.
        isXong = true;


        for (int j = 0; j < btnDuongElement.Count; j++)
        {
            btnDuongElement[j].transform.GetChild(1).gameObject.SetActive(false);
        }
        txtMoneyWin.gameObject.SetActive(false);
        panelBtnDuong.SetActive(false);
        GameManager.instance.updateMoney();
    }
    /// <summary>
    /// Fast-only counterpart of Quay: columns stop at 10, 20 and 25 frames left, which with the
    /// default 50 means 25, 30 and 40 frames in. It highlights lines from lstReceiveChoiceLines,
    /// replays listLineElement and does not pause after the win amount in auto mode.
    /// </summary>
    private IEnumerator QuayNhanh(float countdownValue = 50)
    {

        scrollFake0.gameObject.SetActive(true);
        scrollFake1.gameObject.SetActive(true);
        scrollFake2.gameObject.SetActive(true);
        currCountdownValue = countdownValue;
        while (currCountdownValue > 0)
        {
            if (isScroll_0 == 0)
            {
                if (scrollFake0.verticalNormalizedPosition > 0)
                    scrollFake0.verticalNormalizedPosition -= Time.deltaTime * 1.5f;
                else
                    scrollFake0.verticalNormalizedPosition = 1;
            }
            else
            {
                if (scrollFake0.gameObject.activeSelf == true)
                {
                    scrollFake0.gameObject.SetActive(false);
                }
                for (int i = 0; i <= 6; i += 3)
                {
                    diamondElement[i].SetActive(true);
                }
            }
            if (isScroll_1 == 0)
            {
                if (scrollFake1.verticalNormalizedPosition > 0)
                    scrollFake1.verticalNormalizedPosition -= Time.deltaTime * 1.5f;
                else
                    scrollFake1.verticalNormalizedPosition = 1;
            }
            else
            {
                if (scrollFake1.gameObject.activeSelf == true)
                {
                    scrollFake1.gameObject.SetActive(false);
                }
                for (int i = 1; i <= 7; i += 3)
                {
                    diamondElement[i].SetActive(true);
                }
            }
            if (isScroll_2 == 0)
            {
                if (scrollFake2.verticalNormalizedPosition > 0)
                    scrollFake2.verticalNormalizedPosition -= Time.deltaTime * 1.5f;
                else
                    scrollFake2.verticalNormalizedPosition = 1;
            }
            else
            {
                if (scrollFake2.gameObject.activeSelf == true)
                {
                    scrollFake2.gameObject.SetActive(false);
                }
                for (int i = 2; i <= 8; i += 3)
                {
                    diamondElement[i].SetActive(true);
                }
            }

            yield return new WaitForEndOfFrame();
            currCountdownValue--;
            if (currCountdownValue <= 10)
            {
                isScroll_2 = 1;
            }
            if (currCountdownValue <= 20)
            {
                isScroll_1 = 1;
            }
            if (currCountdownValue <= 25)
            {
                isScroll_0 = 1;
            }
        }
        if (lstReceiveChoiceLines.Count > 0)
        {
            panelBtnDuong.SetActive(true);
        }
        // Highlights here come from lstReceiveChoiceLines, not from server linesWin.
        for (int i = 0; i < lstReceiveChoiceLines.Count; i++)
        {
            btnDuongElement[lstReceiveChoiceLines[i]].transform.GetChild(1).gameObject.SetActive(true);
        }
        isScroll_0 = 0;
        isScroll_1 = 0;
        isScroll_2 = 0;
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < lstReceiveChoiceLines.Count; i++)
        {
            btnDuongElement[lstReceiveChoiceLines[i]].transform.GetChild(1).gameObject.SetActive(false);
        }
        _btnQuay.transform.GetChild(0).gameObject.SetActive(false);

        _btnTuQuay.GetComponent<Button>().enabled = true;
        _btnQuay.GetComponent<Button>().enabled = true;
        _btnDongDatCuoc.GetComponent<Button>().enabled = true;
        isGame = false;
        if (isTuQuay != true)
        {
            _btnQuay.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        if (moneyWin != 0)
        {
            txtMoneyWin.SetText("+" + Utils._toPrettyString(moneyWin));
            txtMoneyWin.gameObject.SetActive(true);
            txtMoneyWin.GetComponent<Animator>().Play("txtMoneyWin");
        }

        if (result == 1)
        {
            imgNoHu.SetActive(true);
            imgNoHu.GetComponent<Animator>().Play("NoHuKimCuong");
        }
        // Cell scale is reset to 1 before the per-line replay starts.
        for (int i = 0; i < diamondElement.Count; i++)
        {
            diamondElement[i].transform.localScale = new Vector3(1, 1, 1);
            diamondElement[i].transform.rotation = new Quaternion(0, 0, 0, 0);
        }
        if (isTuQuay != true)
        {
            int countRun = 0;
            // Each element names a line and three cells; vNum strings equal to "true" choose which
            // cells animate, but all three are rebound and rescaled after 0.8 s. isGame turning
            // true clears the list and stops the replay.
            while (countRun < listLineElement.Count)
            {
                if (isGame == true)
                {
                    listLineElement.Clear();
                    break;
                }
                int line = listLineElement[countRun].getLine();
                int num1 = listLineElement[countRun].getNum1();
                int num2 = listLineElement[countRun].getNum2();
                int num3 = listLineElement[countRun].getNum3();
                string vNum1 = listLineElement[countRun].getvNum1();
                string vNum2 = listLineElement[countRun].getvNum2();
                string vNum3 = listLineElement[countRun].getvNum3();
                btnDuongElement[line].transform.GetChild(1).gameObject.SetActive(true);
                if (vNum1.Equals("true"))
                {
                    diamondElement[num1].GetComponent<Animator>().Play("KimCuong");
                }
                if (vNum2.Equals("true"))
                {
                    diamondElement[num2].GetComponent<Animator>().Play("KimCuong");
                }
                if (vNum3.Equals("true"))
                {
                    diamondElement[num3].GetComponent<Animator>().Play("KimCuong");
                }
                yield return new WaitForSeconds(0.8f);
                btnDuongElement[line].transform.GetChild(1).gameObject.SetActive(false);
                diamondElement[num1].GetComponent<Animator>().Rebind();
                diamondElement[num2].GetComponent<Animator>().Rebind();
                diamondElement[num3].GetComponent<Animator>().Rebind();
                diamondElement[num1].transform.localScale = new Vector3(1, 1, 1);
                diamondElement[num2].transform.localScale = new Vector3(1, 1, 1);
                diamondElement[num3].transform.localScale = new Vector3(1, 1, 1);

                countRun++;
            }
        }
        isXong = true;

        for (int j = 0; j < btnDuongElement.Count; j++)
        {
            btnDuongElement[j].transform.GetChild(1).gameObject.SetActive(false);
        }
        txtMoneyWin.gameObject.SetActive(false);
        panelBtnDuong.SetActive(false);
        GameManager.instance.updateMoney();

    }
    /// <summary>
    /// True from the spin request until the reels stop or the panel closes; the showcase loops
    /// break on it and btnTuQuay reads it.
    /// </summary>
    private bool isGame = false;
    public void checkLineElementAndShowAni()
    {
        for (int i = 0; i < lstReceiveChoiceLines.Count; i++)
        {
            int line = lstReceiveChoiceLines[i];
            // A line outside 0–19 matches no case, so this parameterless element is what gets
            // added.
            DiamondLineElement lineElement = new DiamondLineElement();
            switch (line)
            {
                case 0:
                    lineElement = new DiamondLineElement(line, 0, 1, 2, lstWinSlot[0], lstWinSlot[1], lstWinSlot[2]);
                    break;
                case 1:
                    lineElement = new DiamondLineElement(line, 3, 4, 5, lstWinSlot[3], lstWinSlot[4], lstWinSlot[5]);

                    break;
                case 2:
                    lineElement = new DiamondLineElement(line, 6, 7, 8, lstWinSlot[6], lstWinSlot[7], lstWinSlot[8]);

                    break;
                case 3:
                    lineElement = new DiamondLineElement(line, 0, 7, 2, lstWinSlot[0], lstWinSlot[7], lstWinSlot[2]);

                    break;
                case 4:
                    lineElement = new DiamondLineElement(line, 6, 1, 8, lstWinSlot[6], lstWinSlot[1], lstWinSlot[8]);

                    break;
                case 5:
                    lineElement = new DiamondLineElement(line, 0, 4, 2, lstWinSlot[0], lstWinSlot[4], lstWinSlot[2]);

                    break;
                case 6:
                    lineElement = new DiamondLineElement(line, 0, 4, 8, lstWinSlot[0], lstWinSlot[4], lstWinSlot[8]);

                    break;
                case 7:
                    lineElement = new DiamondLineElement(line, 6, 4, 2, lstWinSlot[6], lstWinSlot[4], lstWinSlot[2]);

                    break;
                case 8:
                    lineElement = new DiamondLineElement(line, 3, 7, 5, lstWinSlot[3], lstWinSlot[7], lstWinSlot[5]);

                    break;
                case 9:
                    lineElement = new DiamondLineElement(line, 3, 1, 5, lstWinSlot[3], lstWinSlot[1], lstWinSlot[5]);

                    break;
                case 10:
                    lineElement = new DiamondLineElement(line, 6, 4, 8, lstWinSlot[6], lstWinSlot[4], lstWinSlot[8]);

                    break;
                case 11:
                    lineElement = new DiamondLineElement(line, 0, 1, 5, lstWinSlot[0], lstWinSlot[1], lstWinSlot[5]);

                    break;
                case 12:
                    lineElement = new DiamondLineElement(line, 3, 4, 8, lstWinSlot[3], lstWinSlot[4], lstWinSlot[8]);

                    break;
                case 13:
                    lineElement = new DiamondLineElement(line, 3, 4, 2, lstWinSlot[3], lstWinSlot[4], lstWinSlot[2]);

                    break;
                case 14:
                    lineElement = new DiamondLineElement(line, 6, 7, 5, lstWinSlot[6], lstWinSlot[7], lstWinSlot[5]);

                    break;
                case 15:
                    lineElement = new DiamondLineElement(line, 3, 1, 2, lstWinSlot[3], lstWinSlot[1], lstWinSlot[2]);

                    break;
                case 16:
                    lineElement = new DiamondLineElement(line, 6, 4, 5, lstWinSlot[6], lstWinSlot[4], lstWinSlot[5]);

                    break;
                case 17:
                    lineElement = new DiamondLineElement(line, 0, 4, 5, lstWinSlot[0], lstWinSlot[4], lstWinSlot[5]);

                    break;
                case 18:
                    lineElement = new DiamondLineElement(line, 3, 7, 8, lstWinSlot[3], lstWinSlot[7], lstWinSlot[8]);

                    break;
                case 19:
                    lineElement = new DiamondLineElement(line, 0, 7, 5, lstWinSlot[0], lstWinSlot[7], lstWinSlot[5]);

                    break;
            }
            listLineElement.Add(lineElement);

        }
    }
}
