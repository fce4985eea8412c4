/*
 * Keeps the mini-game jackpot amounts and the event banner list up to date from Socket.IO pushes.
 * Start and Listen register three handlers. OnUpdateMoneyHu parses per-game amount tables into
 * huInfo and lstTopHuInfos, tweens the shown* fields that FixedUpdate writes into the TaiXiu scene
 * buttons, then tells the open game managers to refresh. GET_EVENT builds banner slides and dots
 * and starts an auto-scrolling countdown, and get_no_hu_list fills the winners table that
 * _showTopHuList requests. The ranking panel is redrawn from lstTopHuInfos, sorted on the money
 * row chosen by isChangeMoney and the column chosen by BetID, so ChangeMoney and CheckBetID draw
 * nothing until an amount packet has filled that list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using BestHTTP.SocketIO;
using BestHTTP.SocketIO.Events;
using SimpleJSON;
using TMPro;

public class MoneyTopHu : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; Awake in a later MoneyTopHu returns early and leaves this
    /// pointing at the first one.
    /// </summary>
    public static MoneyTopHu instance;
    public GameObject btnChagneMoney;
    public GameObject panelTopHu;
    public GameObject panelMiniEvent;
    public Sprite[] iconGame;
    /// <summary>
    /// Per-game amount tables, each two rows (row 0 and row 1) indexed by bet level; every amount
    /// packet replaces them with newly built lists.
    /// </summary>
    public HuInfo huInfo = new HuInfo();
    /// <summary>
    /// One entry per game with icon, name and amount table; every sort reorders it in place, so
    /// index i is the i-th ranked game, not a fixed game.
    /// </summary>
    public List<TopHuInfo> lstTopHuInfos = new List<TopHuInfo>();
    public GameObject[] imgIconMoney;
    public GameObject[] btnButton;
    /// <summary>
    /// Ranking display slots; after a sort, slot i shows lstTopHuInfos[i].
    /// </summary>
    public GameObject[] topHuElement;
    /// <summary>
    /// Chooses the money row: true reads row 0, false reads row 1. Starts true and flips on each
    /// ChangeMoney.
    /// </summary>
    bool isChangeMoney = true;
    bool isOpenTopHu = false;
    /// <summary>
    /// Bet-level column, 0 to 2, read by every sort and ranking display; stays 0 until CheckBetID
    /// runs.
    /// </summary>
    int BetID;
    int dem = 0;

    /// <summary>
    /// Game buttons in the TaiXiu scene, by index: 0 MiniPoker, 1 MiniBaCay, 2 CaoThap, 3 KimCuong,
    /// 4 BomTan, 5 KyBangHa, 6 SuClub amounts; FixedUpdate skips a null entry.
    /// </summary>
    public GameObject[] btnOtherGame;
    [Header("TOP HU LIST")]
    public GameObject topHuListPanel;
    public GameObject topHuListItem;
    public GameObject topHuListItemTitle;
    public GameObject topHuListContent;

    public GameObject topHuListGamePanel;
    public GameObject topHuListGameItem;
    public GameObject topHuListGameContent;
    
     
    /// <summary>
    /// Banner sprites indexed by event number 0 to 9.
    /// </summary>
    public Sprite[] lstImageEvent;
    public Sprite lstImageEventDot;
    public GameObject imgImageEvent;
    public GameObject contentImageEvent;

    public GameObject ScollerEvent;

    public GameObject contentImageEventDot;
    public GameObject itemImageEventDot;
    /// <summary>
    /// Last non-empty event list received; an empty list does not overwrite it.
    /// </summary>
    public JSONNode eventInfos; 
    /// <summary>
    /// Number of slides created, so the countdown knows the last page is countEvent - 1 and can
    /// wrap to the first.
    /// </summary>
    public int countEvent = 0;
    /// <summary>
    /// The running auto-scroll coroutine, kept so that a new event list can stop it before starting
    /// another.
    /// </summary>
    IEnumerator countdown;

    /// <summary>
    /// Displayed amounts, moved toward server values by 2-second DOTween tweens and read every
    /// FixedUpdate; shownCaoThap3 and shownCaoThap4 are set directly instead.
    /// </summary>
    private long shownMiniPoker0;
    private long shownMiniPoker1;
    private long shownMiniPoker2;
    private long shownMiniBaCay0;
    private long shownMiniBaCay1;
    private long shownMiniBaCay2;
    private long shownCaoThap0;
    private long shownCaoThap1;
    private long shownCaoThap2;
    private long shownKimCuong0;
    private long shownKimCuong1;
    private long shownKimCuong2;
    private long shownBomTan0;
    private long shownBomTan1;
    private long shownBomTan2;
    private long shownKyBangHa0;
    private long shownKyBangHa1;
    private long shownKyBangHa2;
    private long shownCaoThap3;
    private long shownCaoThap4;
    private long shownSuClub0;
    private long shownSuClub1;
    private long shownSuClub2;

    /// <summary>
    /// Seconds left before the banner scroller moves; it drops by 1 each second and is reset to 8
    /// after each move.
    /// </summary>
    public float countdownValue = 8f;
    
    private void Awake() {
		if (instance != null) {
			return;
        }
        instance = this;
	}
    
    /// <summary>
    /// Public entry that registers the same three server handlers that Start registers.
    /// </summary>
    public void Listen()
    { 
         
        Managers.Instance.ClientListenEventFromServer("update_mini_game_room_money", OnUpdateMoneyHu);
        Managers.Instance.ClientListenEventFromServer("get_no_hu_list", get_no_hu_list);

        Managers.Instance.ClientListenEventFromServer("get_event", GET_EVENT); 

    }
    
    void Start()
    {
         
        Managers.Instance.ClientListenEventFromServer("update_mini_game_room_money", OnUpdateMoneyHu);
        Managers.Instance.ClientListenEventFromServer("get_no_hu_list", get_no_hu_list);

        Managers.Instance.ClientListenEventFromServer("get_event", GET_EVENT); 
        
        isChangeMoney = true;
        // Without gold display, the money-type toggle and both of its children are hidden;
        // ChangeMoney repeats this at its end.
        if(!GameManager._isShowGold())
        {
            btnChagneMoney.SetActive(false);
            btnChagneMoney.transform.GetChild(0).gameObject.SetActive(false);
            btnChagneMoney.transform.GetChild(1).gameObject.SetActive(false);
        }
        // Draws the ranking at bet level 2 only if amounts have already arrived; otherwise
        // OnUpdateMoneyHu draws it later with BetID still 0.
        if(lstTopHuInfos.Count > 0) CheckBetID(2);
    }
    
    /// <summary>
    /// Reads status and eventInfos from data[1] and handles only status 0; an empty list hides the
    /// scroller but leaves the earlier slides and countdown in place.
    /// </summary>
    void GET_EVENT(Socket socket, Packet packet, params object[] args)
    {
        JSONNode data = JSON.Parse(packet.ToString());
        if(data == null) return;
        Utils.showLog(data[1].ToString());
        int status = data[1]["status"].AsInt;
        if(status == 0)
        {
            if(data[1]["eventInfos"].Count > 0)
            { 
                eventInfos = data[1]["eventInfos"];
                // A new list replaces the slides, dots and countdown of the one before.
                UIManager.instance._ClearContent(contentImageEvent);
                UIManager.instance._ClearContent(contentImageEventDot);
                countEvent = 0;
                if(countdown != null) StopCoroutine(countdown);

                for(int i = 0; i < eventInfos.Count; i++)
                {
                
                    // Event n from 1 to 9 shows tab lstTabEvent[n-1] with its title on child 3 and
                    // adds slide lstImageEvent[n]; event 0 adds a slide without a tab; any other
                    // number adds nothing. For example, event 3 uses tab 2 and sprite 3.
                    int events = eventInfos[i]["event"].AsInt; 
                    if (events == 0) 
                    {
                        renderImageEvent(events,lstImageEvent[0]);
                    } 
                    else if (events == 1)
                    { 
                        GameManager.instance.lstTabEvent[0].SetActive(true);
                        GameManager.instance.lstTabEvent[0].transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = eventInfos[i]["title"];
                        renderImageEvent(events,lstImageEvent[1]);
                    } 
                    else if (events == 2) 
                    {
                        renderImageEvent(events,lstImageEvent[2]);
                        GameManager.instance.lstTabEvent[1].SetActive(true);
                        GameManager.instance.lstTabEvent[1].transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = eventInfos[i]["title"];
                    } 
                    else if (events == 3) 
                    {
                        renderImageEvent(events,lstImageEvent[3]);
                        GameManager.instance.lstTabEvent[2].SetActive(true);
                        GameManager.instance.lstTabEvent[2].transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = eventInfos[i]["title"];
                    } 
                    else if (events == 4) 
                    {
                        renderImageEvent(events,lstImageEvent[4]);
                        GameManager.instance.lstTabEvent[3].SetActive(true);
                        GameManager.instance.lstTabEvent[3].transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = eventInfos[i]["title"];
                    } 
                    else if (events == 5) {
                        renderImageEvent(events,lstImageEvent[5]);
                        GameManager.instance.lstTabEvent[4].SetActive(true);
                        GameManager.instance.lstTabEvent[4].transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = eventInfos[i]["title"];
                    } 
                    else if (events == 6) 
                    {
                        renderImageEvent(events,lstImageEvent[6]);
                        GameManager.instance.lstTabEvent[5].SetActive(true);
                        GameManager.instance.lstTabEvent[5].transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = eventInfos[i]["title"];
                    } 
                    else if (events == 7) 
                    {
                        renderImageEvent(events,lstImageEvent[7]);
                        GameManager.instance.lstTabEvent[6].SetActive(true);
                        GameManager.instance.lstTabEvent[6].transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = eventInfos[i]["title"];
                    } 
                    else if (events == 8)
                    {
                        renderImageEvent(events,lstImageEvent[8]);
                        GameManager.instance.lstTabEvent[7].SetActive(true);
                        GameManager.instance.lstTabEvent[7].transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = eventInfos[i]["title"];
                    } 
                    else if (events == 9) 
                    {
                        renderImageEvent(events,lstImageEvent[9]);
                        GameManager.instance.lstTabEvent[8].SetActive(true);
                        GameManager.instance.lstTabEvent[8].transform.GetChild(3).GetComponent<UnityEngine.UI.Text>().text = eventInfos[i]["title"];
                    }

                }
                ScollerEvent.SetActive(true);
                // Each packet with events starts a new countdown coroutine, in place of the last one.
                countdown = StartCountdownBouns();
                StartCoroutine(countdown);
            }  
            else 
            { 
                ScollerEvent.SetActive(false);
            }
            
            
        }
    }

    /// <summary>
    /// Ticks once a second for as long as it runs, because reaching 0 resets the value to 8. With 3
    /// slides, each time it hits 0 the scroller goes 0 to 1 to 2, then LerpToPage(0), because page
    /// 2 equals countEvent - 1.
    /// </summary>
    public IEnumerator StartCountdownBouns()
    {
        while (countdownValue > 0)
        { 
            yield return new WaitForSeconds(1f);
            countdownValue--;
            if(countdownValue == 0){ 
                
                if(ScrollSnapRect.instance._currentPage == countEvent - 1){
                    ScrollSnapRect.instance.LerpToPage(0);
                }else{
                    ScrollSnapRect.instance.NextScreen();
                }

                countdownValue = 8;
            } 
            
        }
        
    }


    /// <summary>
    /// Adds one banner slide and one matching dot under their holders and counts the slide in
    /// countEvent; a slide for index 1 to 9 opens event tab index - 1 when clicked, and index 0
    /// gets no click action.
    /// </summary>
    public void renderImageEvent(int index,Sprite img) 
    {   
        GameObject slide = Instantiate(imgImageEvent);
        slide.transform.SetParent(contentImageEvent.transform);
        slide.transform.localScale = Vector3.one;
        Vector3 slidePosition = slide.transform.localPosition;
        // Position is reset to the holder's origin after parenting, with scale set to one just
        // before it.
        slide.transform.localPosition = new Vector3(0,0,0);
        slide.transform.Find("item").GetComponent<Image> ().sprite = img;
        if (index != 0)
        {
            slide.transform.Find("item").GetComponent<Button>().onClick.AddListener(() => DoProgress.instance.showTabEvent(index - 1));
        }
        countEvent++;

        
        GameObject dot = Instantiate(itemImageEventDot);
        dot.transform.SetParent(contentImageEventDot.transform);
        dot.transform.localScale = Vector3.one;
        Vector3 imageposition = dot.transform.localPosition;
        dot.transform.localPosition = new Vector3(0,0,0);
        dot.transform.GetComponent<Image>().sprite = lstImageEventDot;
        
        

    }

    

    /// <summary>
    /// Downloads an image, makes a sprite from the whole texture with its pivot at the bottom-left
    /// corner, shows it on panelMiniEvent and hides the ranking panel.
    /// </summary>
    public IEnumerator setImageFromUrl(string url)
    {
        using WWW www = new WWW(url);

        yield return www;

        panelMiniEvent.GetComponent<Image>().sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
        panelMiniEvent.SetActive(true);
        panelTopHu.SetActive(false);
    }

    /// <summary>
    /// Rewrites the three amount texts of each TaiXiu game button on every physics step, so tweened
    /// shown* values appear as they move; child 3 gets the first amount, child 2 the second and
    /// child 1 the third.
    /// </summary>
    void FixedUpdate()
    {
        if(SceneManager.GetActiveScene().name == "TaiXiu")
        {
            if(btnOtherGame[0] != null)
            {
                btnOtherGame[0].transform.GetChild(3).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownMiniPoker0));
                btnOtherGame[0].transform.GetChild(2).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownMiniPoker1));
                btnOtherGame[0].transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownMiniPoker2));
            }

            if(btnOtherGame[1] != null)
            {
                btnOtherGame[1].transform.GetChild(3).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownMiniBaCay0));
                btnOtherGame[1].transform.GetChild(2).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownMiniBaCay1));
                btnOtherGame[1].transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownMiniBaCay2));
            }

            if(btnOtherGame[2] != null)
            {
                // Cao Thấp shows its third, fourth and fifth amounts rather than the first three.
                btnOtherGame[2].transform.GetChild(3).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownCaoThap2));
                btnOtherGame[2].transform.GetChild(2).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownCaoThap3));
                btnOtherGame[2].transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownCaoThap4));
            }

            if(btnOtherGame[3] != null)
            {
                btnOtherGame[3].transform.GetChild(3).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownKimCuong0));
                btnOtherGame[3].transform.GetChild(2).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownKimCuong1));
                btnOtherGame[3].transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownKimCuong2));
            }

            if(btnOtherGame[4] != null)
            {
                btnOtherGame[4].transform.GetChild(3).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownBomTan0));
                btnOtherGame[4].transform.GetChild(2).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownBomTan1));
                btnOtherGame[4].transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownBomTan2));
            }

            if(btnOtherGame[5] != null)
            {
                btnOtherGame[5].transform.GetChild(3).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownKyBangHa0));
                btnOtherGame[5].transform.GetChild(2).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownKyBangHa1));
                btnOtherGame[5].transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownKyBangHa2));
            }

            if(btnOtherGame[6] != null)
            {
                btnOtherGame[6].transform.GetChild(3).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownSuClub0));
                btnOtherGame[6].transform.GetChild(2).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownSuClub1));
                btnOtherGame[6].transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(_toPrettyString(shownSuClub2));
            }
        }
    }
    
    /// <summary>
    /// Toggles the ranking panel open or closed.
    /// </summary>
    public void btnHu()
    {
        if(panelTopHu.activeSelf) panelTopHu.SetActive(false);
        else panelTopHu.SetActive(true);
    }

    /// <summary>
    /// Flips the money row, shows child 0 of the toggle and of every money icon only for row 1,
    /// then re-ranks and redraws with the current BetID.
    /// </summary>
    public void ChangeMoney()
    {
        isChangeMoney = !isChangeMoney;
        if(isChangeMoney)
        {
            btnChagneMoney.transform.GetChild(0).gameObject.SetActive(false);
            for(int i = 0; i < imgIconMoney.Length; i++)
            {
                imgIconMoney[i].transform.GetChild(0).gameObject.SetActive(false);
            }

            // The comparator swaps its arguments to sort in descending order: amounts 500, 2000
            // and 1200 become 2000, 1200 and 500.
            lstTopHuInfos.Sort((y, x) => x.moneyRoom[0][BetID].CompareTo(y.moneyRoom[0][BetID]));

            // Fills as many display slots as there are entries; none before the amounts arrive.
            for(int i = Math.Min(topHuElement.Length, lstTopHuInfos.Count) - 1; i >= 0; i--)
            {
                topHuElement[i].GetComponent<TopHuElementInfo>().Clear();
                topHuElement[i].GetComponent<TopHuElementInfo>().SetInfo(lstTopHuInfos[i].iconGame, lstTopHuInfos[i].gameName, _toPrettyString(lstTopHuInfos[i].moneyRoom[0][BetID]), lstTopHuInfos[i].moneyRoom[0][BetID]);
            }
        }
        else 
        {
            btnChagneMoney.transform.GetChild(0).gameObject.SetActive(true);
            for(int i = 0; i < imgIconMoney.Length; i++)
            {
                imgIconMoney[i].transform.GetChild(0).gameObject.SetActive(true);
            }

            lstTopHuInfos.Sort((y, x) => x.moneyRoom[1][BetID].CompareTo(y.moneyRoom[1][BetID]));

            for(int i = Math.Min(topHuElement.Length, lstTopHuInfos.Count) - 1; i >= 0; i--)
            {
                topHuElement[i].GetComponent<TopHuElementInfo>().Clear();
                topHuElement[i].GetComponent<TopHuElementInfo>().SetInfo(lstTopHuInfos[i].iconGame, lstTopHuInfos[i].gameName, _toPrettyString(lstTopHuInfos[i].moneyRoom[1][BetID]), lstTopHuInfos[i].moneyRoom[1][BetID]);
            }
        }

        // Runs after the redraw, so when gold display is off the toggle ends hidden whichever row
        // was chosen.
        if(!GameManager._isShowGold())
        {
            btnChagneMoney.SetActive(false);
            btnChagneMoney.transform.GetChild(0).gameObject.SetActive(false);
            btnChagneMoney.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Adds group separators, e.g. 1234567 -&gt; "1,234,567" (the separator follows the current
    /// culture), and no leading zero: 5 -&gt; "5".
    /// </summary>
    public string _toPrettyString(long number)
    {
        string money = string.Empty;
        if (number != 0)
        {
            money = string.Format("{0:#,0}", number);
        }
        else {
            money = "0";
        }
        return money.Trim();
    }

    /// <summary>
    /// Any t outside 0 to 2 selects bet level 0. Highlights the chosen button (child 0 on and child
    /// 1 off, the reverse on the others), then re-ranks with the current money row.
    /// </summary>
    public void CheckBetID(int t)
    {
        switch (t)
        {
            case 0:
            BetID = 0;
            break;
            case 1:
            BetID = 1;
            break;
            case 2:
            BetID = 2;
            break;

            default:
            BetID = 0;
            break;
        }
        for(int i = 0; i < btnButton.Length; i++)
        {
            if(i == BetID)
            {
                btnButton[i].transform.GetChild(0).gameObject.SetActive(true);
                btnButton[i].transform.GetChild(1).gameObject.SetActive(false);
            }
            else 
            {
                btnButton[i].transform.GetChild(1).gameObject.SetActive(true);
                btnButton[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        // The money type shown: row 0, or row 1 after ChangeMoney.
        int row = isChangeMoney ? 0 : 1;
        // Same descending sort as ChangeMoney, so every path shows the same ranking order.
        lstTopHuInfos.Sort((y, x) => x.moneyRoom[row][BetID].CompareTo(y.moneyRoom[row][BetID]));
        for(int i = Math.Min(topHuElement.Length, lstTopHuInfos.Count) - 1; i >= 0; i--)
        {
            topHuElement[i].GetComponent<TopHuElementInfo>().Clear();
            topHuElement[i].GetComponent<TopHuElementInfo>().SetInfo(lstTopHuInfos[i].iconGame, lstTopHuInfos[i].gameName, _toPrettyString(lstTopHuInfos[i].moneyRoom[row][BetID]), lstTopHuInfos[i].moneyRoom[row][BetID]);

        }
    }

    /// <summary>
    /// Each room field is a two-element array of amount rows, and the length of row 0 sets how many
    /// entries both rows get. The list is cleared first, so a status other than 0 leaves the
    /// ranking source empty, yet the game managers at the end are still asked to refresh.
    /// </summary>
    private void OnUpdateMoneyHu(Socket socket, Packet packet, params object[] args)
    {
        JSONNode data = JSON.Parse(packet.ToString());
        if(data == null) return;
        lstTopHuInfos.Clear();
        int status = data[1]["status"].AsInt;
        if(status == 0)
        {
            JSONNode miniPokerRoom = data[1]["miniPokerRoom"];
            JSONNode miniPokerRoom1 = miniPokerRoom[0];
            JSONNode miniPokerRoom2 = miniPokerRoom[1];

            // Row lists are built anew on each packet, so huInfo and lstTopHuInfos never hold
            // lists from an earlier packet.
            List<List<long>> miniPokerRoomList = new List<List<long>>();
            List<long> miniPokerRoomList1 = new List<long>();
            List<long> miniPokerRoomList2 = new List<long>();
            for(int i = 0; i < miniPokerRoom1.Count; i++)
            {
                miniPokerRoomList1.Add(miniPokerRoom1[i].AsLong);
                miniPokerRoomList2.Add(miniPokerRoom2[i].AsLong);
            }
            miniPokerRoomList.Add(miniPokerRoomList1);
            miniPokerRoomList.Add(miniPokerRoomList2);
            huInfo.miniPokerRoom = miniPokerRoomList;
            if(SceneManager.GetActiveScene().name == "TaiXiu")
            {
                // Each tween runs 2 seconds from the current shown value to the new row 0 amount,
                // so displayed values trail the server values until it ends; row 1 is stored but
                // not tweened.
                DOTween.To(()=> shownMiniPoker0, x=> shownMiniPoker0 = x, miniPokerRoom1[0].AsLong, 2f);
                DOTween.To(()=> shownMiniPoker1, x=> shownMiniPoker1 = x, miniPokerRoom1[1].AsLong, 2f);
                DOTween.To(()=> shownMiniPoker2, x=> shownMiniPoker2 = x, miniPokerRoom1[2].AsLong, 2f);
            }


            JSONNode miniBaCayRoom = data[1]["miniBaCayRoom"];
            JSONNode miniBaCayRoom1 = miniBaCayRoom[0];
            JSONNode miniBaCayRoom2 = miniBaCayRoom[1];

            List<List<long>> miniBaCayRoomList = new List<List<long>>();
            List<long> miniBaCayRoomList1 = new List<long>();
            List<long> miniBaCayRoomList2 = new List<long>();
            for(int i = 0; i < miniBaCayRoom1.Count; i++)
            {
                miniBaCayRoomList1.Add(miniBaCayRoom1[i].AsLong);
                miniBaCayRoomList2.Add(miniBaCayRoom2[i].AsLong);
            }
            miniBaCayRoomList.Add(miniBaCayRoomList1);
            miniBaCayRoomList.Add(miniBaCayRoomList2);
            huInfo.miniBaCayRoom = miniBaCayRoomList;

            if(SceneManager.GetActiveScene().name == "TaiXiu"  && btnOtherGame[1] != null)
            {
                DOTween.To(()=> shownMiniBaCay0, x=> shownMiniBaCay0 = x, miniBaCayRoom1[0].AsLong, 2f);
                DOTween.To(()=> shownMiniBaCay1, x=> shownMiniBaCay1 = x, miniBaCayRoom1[1].AsLong, 2f);
                DOTween.To(()=> shownMiniBaCay2, x=> shownMiniBaCay2 = x, miniBaCayRoom1[2].AsLong, 2f);
            }

            JSONNode miniCaoThapRoom = data[1]["miniCaoThapRoom"];
            JSONNode miniCaoThapRoom1 = miniCaoThapRoom[0];
            JSONNode miniCaoThapRoom2 = miniCaoThapRoom[1];
            
            List<List<long>> miniCaoThapRoomList = new List<List<long>>();
            List<long> miniCaoThapRoomList1 = new List<long>();
            List<long> miniCaoThapRoomList2 = new List<long>();
            for(int i = 0; i < miniCaoThapRoom1.Count; i++)
            {
                miniCaoThapRoomList1.Add(miniCaoThapRoom1[i].AsLong);
                miniCaoThapRoomList2.Add(miniCaoThapRoom2[i].AsLong);
            }
            miniCaoThapRoomList.Add(miniCaoThapRoomList1);
            miniCaoThapRoomList.Add(miniCaoThapRoomList2);
            huInfo.miniCaoThapRoom = miniCaoThapRoomList;

            if(SceneManager.GetActiveScene().name == "TaiXiu" && btnOtherGame[2] != null)
            {
                DOTween.To(()=> shownCaoThap0, x=> shownCaoThap0 = x, miniCaoThapRoom1[0].AsLong, 2f);
                DOTween.To(()=> shownCaoThap1, x=> shownCaoThap1 = x, miniCaoThapRoom1[1].AsLong, 2f);
                DOTween.To(()=> shownCaoThap2, x=> shownCaoThap2 = x, miniCaoThapRoom1[2].AsLong, 2f);

                // Set at once, with no tween.
                shownCaoThap3 = miniCaoThapRoom1[3].AsLong;
                shownCaoThap4 = miniCaoThapRoom1[4].AsLong;
            }

            JSONNode miniKimCuongRoom = data[1]["miniKimCuongRoom"];
            JSONNode miniKimCuongRoom1 = miniKimCuongRoom[0];
            JSONNode miniKimCuongRoom2 = miniKimCuongRoom[1];

            List<List<long>> miniKimCuongRoomList = new List<List<long>>();
            List<long> miniKimCuongRoomList1 = new List<long>();
            List<long> miniKimCuongRoomList2 = new List<long>();
            for(int i = 0; i < miniKimCuongRoom1.Count; i++)
            {
                miniKimCuongRoomList1.Add(miniKimCuongRoom1[i].AsLong);
                miniKimCuongRoomList2.Add(miniKimCuongRoom2[i].AsLong);
            }
            miniKimCuongRoomList.Add(miniKimCuongRoomList1);
            miniKimCuongRoomList.Add(miniKimCuongRoomList2);
            huInfo.miniKimCuongRoom = miniKimCuongRoomList;

            if(SceneManager.GetActiveScene().name == "TaiXiu" && btnOtherGame[3] != null)
            {
                DOTween.To(()=> shownKimCuong0, x=> shownKimCuong0 = x, miniKimCuongRoom1[0].AsLong, 2f);
                DOTween.To(()=> shownKimCuong1, x=> shownKimCuong1 = x, miniKimCuongRoom1[1].AsLong, 2f);
                DOTween.To(()=> shownKimCuong2, x=> shownKimCuong2 = x, miniKimCuongRoom1[2].AsLong, 2f);
            }

            JSONNode miniBomTanRoom = data[1]["miniBomTanRoom"];
            JSONNode miniBomTanRoom1 = miniBomTanRoom[0];
            JSONNode miniBomTanRoom2 = miniBomTanRoom[1];

            List<List<long>> miniBomTanRoomList = new List<List<long>>();
            List<long> miniBomTanRoomList1 = new List<long>();
            List<long> miniBomTanRoomList2 = new List<long>();
            for(int i = 0; i < miniBomTanRoom1.Count; i++)
            {
                miniBomTanRoomList1.Add(miniBomTanRoom1[i].AsLong);
                miniBomTanRoomList2.Add(miniBomTanRoom2[i].AsLong);
            }
            miniBomTanRoomList.Add(miniBomTanRoomList1);
            miniBomTanRoomList.Add(miniBomTanRoomList2);
            huInfo.miniBomTanRoom = miniBomTanRoomList;

            if(SceneManager.GetActiveScene().name == "TaiXiu"  && btnOtherGame[4] != null)
            {
                DOTween.To(()=> shownBomTan0, x=> shownBomTan0 = x, miniBomTanRoom1[0].AsLong, 2f);
                DOTween.To(()=> shownBomTan1, x=> shownBomTan1 = x, miniBomTanRoom1[1].AsLong, 2f);
                DOTween.To(()=> shownBomTan2, x=> shownBomTan2 = x, miniBomTanRoom1[2].AsLong, 2f);
            }

            // slot35Room has a single row; its first three amounts belong to Su Club, and from
            // index 3 on to Kỷ Băng Hà.
            JSONNode slot35Room = data[1]["slot35Room"];
            JSONNode slot35Room1 = slot35Room[0];

            List<List<long>> slot35RoomList = new List<List<long>>();
            List<long> slot35RoomList1 = new List<long>();
            for(int i = 0; i < slot35Room1.Count ;i++)
            {
                slot35RoomList1.Add(slot35Room1[i].AsLong);
            }
            slot35RoomList.Add(slot35RoomList1);
            // Row 1 copies row 0, as below: ChangeMoney and the ranking read both rows.
            slot35RoomList.Add(slot35RoomList1);
            huInfo.gameQuangLac = slot35RoomList;

            
            if(SceneManager.GetActiveScene().name == "TaiXiu" && btnOtherGame[6] != null)
            {
                DOTween.To(()=> shownSuClub0, x=> shownSuClub0 = x, slot35Room1[0].AsLong, 2f);
                DOTween.To(()=> shownSuClub1, x=> shownSuClub1 = x, slot35Room1[1].AsLong, 2f);
                DOTween.To(()=> shownSuClub2, x=> shownSuClub2 = x, slot35Room1[2].AsLong, 2f);
            }

            List<List<long>> tq3x5RoomList = new List<List<long>>();
            List<long> tq3x5RoomList1 = new List<long>();
            List<long> tq3x5RoomList2 = new List<long>();
            // Starts at index 3: for six amounts [a,b,c,d,e,f] this table holds [d,e,f] in both
            // rows, while the Su Club table keeps all six.
            for(int i = 3; i < slot35Room1.Count; i++)
            {
                tq3x5RoomList1.Add(slot35Room1[i].AsLong);
                tq3x5RoomList2.Add(slot35Room1[i].AsLong);
            }
            tq3x5RoomList.Add(tq3x5RoomList1);
            tq3x5RoomList.Add(tq3x5RoomList2);
            huInfo.miniTamQuocRoom = tq3x5RoomList;

            if(SceneManager.GetActiveScene().name == "TaiXiu" && btnOtherGame[5] != null)
            {
                // Kỷ Băng Hà displays slot35Room amounts 3 to 5.
                DOTween.To(()=> shownKyBangHa0, x=> shownKyBangHa0 = x, slot35Room1[3].AsLong, 2f);
                DOTween.To(()=> shownKyBangHa1, x=> shownKyBangHa1 = x, slot35Room1[4].AsLong, 2f);
                DOTween.To(()=> shownKyBangHa2, x=> shownKyBangHa2 = x, slot35Room1[5].AsLong, 2f);
            }
            // The order of these adds decides which iconGame sprite goes with which name; the sort
            // below then reorders the entries.
            lstTopHuInfos.Clear();
            lstTopHuInfos.Add(new TopHuInfo(iconGame[0], "Mini Poker", miniPokerRoomList));
            lstTopHuInfos.Add(new TopHuInfo(iconGame[1], "Mini Ba Cây", miniBaCayRoomList));
            lstTopHuInfos.Add(new TopHuInfo(iconGame[2], "Cao Thấp", miniCaoThapRoomList));
            lstTopHuInfos.Add(new TopHuInfo(iconGame[3], "Kim Cương", miniKimCuongRoomList));
            lstTopHuInfos.Add(new TopHuInfo(iconGame[4], "Thiên Hà", miniBomTanRoomList));
            lstTopHuInfos.Add(new TopHuInfo(iconGame[5], "Kỷ Băng Hà", tq3x5RoomList));
            lstTopHuInfos.Add(new TopHuInfo(iconGame[6], "Su Club", slot35RoomList));

            if(isChangeMoney)
            {
                lstTopHuInfos.Sort((y, x) => x.moneyRoom[0][BetID].CompareTo(y.moneyRoom[0][BetID]));
                // Unlike ChangeMoney, this walks every slot and skips null ones, so slot i needs a
                // ranked entry i; seven entries are added above.
                for(int i = topHuElement.Length - 1; i >= 0; i--)
                {
                    if(topHuElement[i] != null)
                    {
                        topHuElement[i].GetComponent<TopHuElementInfo>().Clear();
                        topHuElement[i].GetComponent<TopHuElementInfo>().SetInfo(lstTopHuInfos[i].iconGame, lstTopHuInfos[i].gameName, _toPrettyString(lstTopHuInfos[i].moneyRoom[0][BetID]), lstTopHuInfos[i].moneyRoom[0][BetID]);
                    }
                }
            }
            else 
            {
                lstTopHuInfos.Sort((y, x) => x.moneyRoom[1][BetID].CompareTo(y.moneyRoom[1][BetID]));
                
                for(int i = topHuElement.Length - 1; i >= 0; i--)
                {
                    if(topHuElement[i] != null)
                    {
                        topHuElement[i].GetComponent<TopHuElementInfo>().Clear();
                        topHuElement[i].GetComponent<TopHuElementInfo>().SetInfo(lstTopHuInfos[i].iconGame, lstTopHuInfos[i].gameName, _toPrettyString(lstTopHuInfos[i].moneyRoom[1][BetID]), lstTopHuInfos[i].moneyRoom[1][BetID]);
                    }
                }
            }
        } 

        // Called whatever the status was; each call is skipped when its manager instance is null.
        if(BomTanManager.instance != null ) BomTanManager.instance.updateHuMoney();
        if(SlotMachine3x5Manager.Instance != null) SlotMachine3x5Manager.Instance.updateHuMoney();
        if(QuangLacManager.instance != null) QuangLacManager.instance.updateHuMoney();
        if(GameManager.instance != null)
        {
            GameManager.instance.updateHuMoneyMiniBaCay();
            GameManager.instance.updateHuMoneyMinpoker();
            GameManager.instance.updateHuMoneyMiniCaoThap();
        }
        if(KimCuongManager.instance != null)
        {
            KimCuongManager.instance.updateHuMoney();
        }
    }

    /// <summary>
    /// Clears the table before parsing, so a null packet or an empty noHuInfos leaves it empty.
    /// typeShowNoHuList 2 hands the packet to DoProgress; 0 shows the game column, and any other
    /// value hides it.
    /// </summary>
    public void get_no_hu_list(Socket socket, Packet packet, params object[] args)
    {
        UIManager.instance._ClearContent(topHuListContent);
        
        JSONNode data = JSON.Parse(packet.ToString());
        if(data == null) return;
        Utils.showLog(data[1].ToString());
        if(topHuListPanel == null) return;
        if(GameManager.instance.typeShowNoHuList == 2) 
        {
            DoProgress.instance.get_no_hu_list(socket, packet, args);
            return;
        }
        if(GameManager.instance.typeShowNoHuList == 0)
        {
            topHuListItemTitle.transform.Find("game").gameObject.SetActive(true);
        }
        else 
        {
            topHuListItemTitle.transform.Find("game").gameObject.SetActive(false);
        }

        if(data[1]["noHuInfos"].Count == 0)
        {
            return;
        }
        // The outer loop runs exactly once.
        for(int j = 0; j < 1; j++)
        {

            for(int i = 0; i < data[1]["noHuInfos"].Count; i++)
            {
                GameObject item = Instantiate(topHuListItem);
                item.transform.SetParent(topHuListContent.transform);
                item.transform.localScale = Vector3.one;

                // Rank text is the 1-based position: entry 0 shows 1.
                item.transform.Find("STT").GetComponent<Text> ().text = i + 1 + string.Empty;
                item.transform.Find("money").GetComponent<Text> ().text = GameManager.instance._toPrettyString(data[1]["noHuInfos"][i]["money"].AsLong);
                if(GameManager.instance.typeShowNoHuList == 0)
                {
                    item.transform.Find("game").gameObject.SetActive(true);
                    topHuListItemTitle.transform.Find("game").gameObject.SetActive(true);
                    item.transform.Find("game").GetComponent<Text> ().text = data[1]["noHuInfos"][i]["game"];
                }
                else 
                {
                    topHuListItemTitle.transform.Find("game").gameObject.SetActive(false);
                    item.transform.Find("game").gameObject.SetActive(false);
                }
                item.transform.Find("nickname").GetComponent<Text> ().text = data[1]["noHuInfos"][i]["nickname"];
                item.transform.Find("time").GetComponent<Text> ().text = data[1]["noHuInfos"][i]["time"];

                // Alternating row shades: odd positions (ranks 2, 4 and so on) get the darker
                // color.
                if(i % 2 != 0)
                {
                    item.GetComponent<Image>().color = new Color32(3, 23, 43, 255);
                }
                else 
                {
                    item.GetComponent<Image>().color = new Color32(4, 31, 57, 255);
                }
            }
        }
    }

    /// <summary>
    /// Sets mode 0 before sending an empty request; the answer arrives in get_no_hu_list, which
    /// reads that mode to decide whether to show the game column.
    /// </summary>
    public void _showTopHuList()
    {
        GameManager.instance.typeShowNoHuList = 0;
        Dictionary<String, object> data_send = new Dictionary<String, object>();
        Managers.Instance.ClientSendEventToServer("get_no_hu_list",data_send);
        topHuListPanel.SetActive(true);
    }

    /// <summary>
    /// Clears the rows and resets the mode to 0, so the next list packet is drawn here rather than
    /// passed on to DoProgress by a leftover mode 2.
    /// </summary>
    public void _hideTopHuList()
    { 
        UIManager.instance._ClearContent(topHuListContent);

        GameManager.instance.typeShowNoHuList = 0;
        topHuListPanel.SetActive(false);
    }
}
