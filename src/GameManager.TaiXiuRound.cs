/*
 * Handles socket events for a three-dice betting round. Each handler parses the packet with
 * SimpleJSON, reads its data from element 1, and writes it into fields that other handlers read
 * back: gold, timeLeft, state, the dice, the section id and cached bet totals. These values drive
 * labels and Animator states. A second path browses past sections: history items and next/prev
 * buttons call openDetailsSectionRequestNextPre, which sends a request whose reply
 * tai_xiu_get_details_section turns into rows. The rest is the money display lock, window
 * resizing, an IMGUI text field with paste, and Enter/Tab keyboard routing in OnGUI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SimpleJSON;
using System;
using System.Collections;
using BestHTTP.SocketIO;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;
using Image = UnityEngine.UI.Image;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Stores the new diamond balance in gold, saves its raw text under the "diamond" PlayerPrefs
    /// key, and writes currentDiamond at once. txtGold is refreshed through updateMoney only when
    /// there is no DragHandeler or it reports the result as shown. Otherwise gold holds the new
    /// value until a later updateMoney call.
    /// </summary>
    private void UPDATE_MONEY(Socket socket, Packet packet, params object[] args)
    {
        var N = JSON.Parse(packet.ToString());

        // A null parse result ends the handler with nothing changed; the other handlers here use
        // the same guard.
        if (N == null)
        {
            return;
        }

        gold = N[1]["diamond"].AsLong;
        PlayerPrefs.SetString("diamond", N[1]["diamond"]);
        if (currentDiamond != null)
        {
            currentDiamond.text =  _toPrettyString(N[1]["diamond"].AsLong);
        }
       
        if (DragHandeler.instance != null)
        {
            if (DragHandeler.instance._IsShowKetQua())
            {
                updateMoney();
            }
        }
        else
        {
            updateMoney();
        }
    }
    public void delayAnim()
    {
        txtGold.GetComponent<Animator>().Play("defaultSumMoney");
    }
    public void hideTxtMessTaiXiu()
    {
        txtMessTaiXiu.gameObject.SetActive(false);
    }
    /// <summary>
    /// Reply to a bet. For each side it shows the player's own total and the all-players total. A
    /// highlight animation plays only when a value differs from its cached copy, which is then
    /// updated. For example, with firstDepositsTai at 0 and a reply of 5000, "depositsTai" plays
    /// and the cache becomes 5000; a later reply of 5000 plays nothing.
    /// </summary>
    private void TAI_XIU_PUT(Socket socket, Packet packet, params object[] args)
    {
        var N = JSON.Parse(packet.ToString());
        if (N == null)
        {
            return;
        }
        var taiXiuMyPutted = N[1]["taiXiuMyPutted"];
        // Status 1 shows the server message and returns before any label or cache is touched.
        if (N[1]["status"].AsInt == 1)
        {
            ProfileUser.Instance.showAlertInfomationPanel(N[1]["message"]);
            return;
        }
        // Only txtDepositsTai is checked; the other labels written below are used as if they exist
        // whenever it does.
        if (txtDepositsTai == null)
        {
            return;
        }
        txtDepositsTai.text = _toPrettyString(taiXiuMyPutted["tai"].AsLong);
        if (firstDepositsTai != taiXiuMyPutted["tai"].AsLong)
        {
            txtDepositsTai.GetComponent<Animator>().Play("depositsTai");
            firstDepositsTai = N[1]["taiXiuMyPutted"]["tai"].AsLong;
            // Invoke finds the method by its name string, so renaming changeAnimDepositsTai stops
            // the label from returning to its default state.
            Invoke("changeAnimDepositsTai", 0.3f);
        }

        if (put_DepositsTai2 != N[1]["taiXiuAllPutted"]["tai"].AsLong)
        {
            txtSumTai.GetComponent<Animator>().Play("changeTai");
            put_DepositsTai2 = N[1]["taiXiuAllPutted"]["tai"].AsLong;
        }

        txtSumTai.SetText(_toPrettyString(N[1]["taiXiuAllPutted"]["tai"].AsLong));

        txtDepositsXiu.text = _toPrettyString(taiXiuMyPutted["xiu"].AsLong);
        if (firstDepositsXiu != taiXiuMyPutted["xiu"].AsLong)
        {
            txtDepositsXiu.GetComponent<Animator>().Play("depositsXiu"); 
            firstDepositsXiu = N[1]["taiXiuMyPutted"]["xiu"].AsLong;
            Invoke("changeAnimDepositsXiu", 0.3f);
        }
        if (put_DepositsXiu2 != N[1]["taiXiuAllPutted"]["xiu"].AsLong)
        {
            txtSumXiu.GetComponent<Animator>().Play("changeXiu");
            put_DepositsXiu2 = N[1]["taiXiuAllPutted"]["xiu"].AsLong;
        }
        txtSumXiu.SetText(_toPrettyString(N[1]["taiXiuAllPutted"]["xiu"].AsLong));
    }
    /// <summary>
    /// Target of the delayed Invoke above; returns the own-tai label to its idle animation 0.3 s
    /// after the highlight.
    /// </summary>
    public void changeAnimDepositsTai()
    {
        txtDepositsTai.GetComponent<Animator>().Play("defaultDepositsTai");
    }
    public void changeAnimDepositsXiu()
    {
        txtDepositsXiu.GetComponent<Animator>().Play("defaultDepositsXiu");
    }
    private void TAI_XIU_HISTORY(Socket socket, Packet packet, params object[] args)
    {
        var N = JSON.Parse(packet.ToString());
        if (N == null)
        {
            return;
        }
    }
    private void OnConnected(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Conected !!!");
        loadingPanelConnectNew.SetActive(false);
    }
    /// <summary>
    /// Asks the server to join or create a room, always with roomType 0.
    /// </summary>
    public void checkInRoom()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("roomType", 0);
        Managers.Instance.ClientSendEventToServer("tai_xiu_join_or_create_room", data);
    }
    private void OnServerDisconnect(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Disconnected !!!");
    }

    private void OnError(Socket socket, Packet packet, params object[] args)
    {
        Debug.Log("Error !!!");
    }

    /// <summary>
    /// Rebuilds the room view from a full snapshot: chat, cached own bets, countdown, state, dice
    /// when the state is 2, section id and totals. Seeding firstDepositsTai/Xiu here means the next
    /// TAI_XIU_PUT animates only when a bet really changes.
    /// </summary>
    public void TAI_XIU_JOIN_OR_CREATE_ROOM(Socket socket, Packet packet, params object[] args)
    {
        var N = JSON.Parse(packet.ToString());

        if (N == null)
        {
            return;
        }

        Utils.showLog(N[1].ToString());
        if (instance.content.transform.childCount > 0)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink during
            // the loop and every index is still reached.
            for (int i = 0; i < instance.content.transform.childCount; ++i)
            {
                Destroy(instance.content.transform.GetChild(i).gameObject);
            }
        }

        //update message chat
        for (int i = 0; i < N[1]["taiXiuChatInfos"].Count; ++i)
        {
            DoProgress.instance._AddTaiXiuChat(N[1]["taiXiuChatInfos"][i]["nickname"], N[1]["taiXiuChatInfos"][i]["text"], N[1]["taiXiuChatInfos"][i]["userType"].AsInt);
        }
        firstDepositsTai = N[1]["taiXiuPuttedMy"]["tai"].AsLong;
        firstDepositsXiu = N[1]["taiXiuPuttedMy"]["xiu"].AsLong;

        // The server sends milliseconds; integer division truncates, so 15999 becomes 15 seconds.
        timeLeft = N[1]["timeLeft"].AsLong / 1000;

        DoProgress.instance.taiXiuUpdateRoomTypeUI();

        var state = N[1]["state"].AsInt;
        PlayerPrefs.SetInt("state", state);

        checkState(state);

        // In state 2 the dice are already known, so their sum is shown at once, e.g. 3 + 4 + 5
        // gives 12.
        if (state == 2)
        {
            dice1 = N[1]["dice1"].AsInt;
            dice2 = N[1]["dice2"].AsInt; ;
            dice3 = N[1]["dice3"].AsInt; ;
            result = dice1 + dice2 + dice3;
            if (txtResult != null)
            {
                txtResult.text = result + "";
                sumResult.SetActive(true);
                resultOfDice.SetActive(true);
            }
        }
        currentSectionId = N[1]["sectionId"].AsInt;
        if (sectionId != null)
        {
            sectionId.text = "#" + currentSectionId;
        }

        // The labels in this block are filled only when txtTime exists, which marks the round UI
        // as loaded.
        if (txtTime != null)
        {
            bowl.SetActive(true);
            txtTimeNextTurn.text = timeLeft + "";
            txtSumTai.SetText(_toPrettyString(N[1]["taiXiuPuttedAll"]["tai"].AsLong));
            txtSumXiu.SetText(_toPrettyString(N[1]["taiXiuPuttedAll"]["xiu"].AsLong));
            txtDepositsTai.text = _toPrettyString(N[1]["taiXiuPuttedMy"]["tai"].AsLong);
            txtDepositsXiu.text = _toPrettyString(N[1]["taiXiuPuttedMy"]["xiu"].AsLong);
        }
    }

    /// <summary>
    /// Periodic round tick carrying totals, state, countdown, player counts and section id. It
    /// caches the totals in put_DepositsTai1/Xiu1 and runs checkState on every tick.
    /// </summary>
    public void TAI_XIU_UPDATE_NOTIFY(Socket socket, Packet packet, params object[] args)
    {
        var N = JSON.Parse(packet.ToString());
        if (N == null)
        {
            return;
        }

        put_DepositsTai1 = N[1]["taiXiuPuttedAll"]["tai"].AsLong;
        put_DepositsXiu1 = N[1]["taiXiuPuttedAll"]["xiu"].AsLong;

        if (txtSumTai != null && txtSumXiu != null)
        {
            txtSumTai.SetText(_toPrettyString(N[1]["taiXiuPuttedAll"]["tai"].AsLong));
            txtSumXiu.SetText(_toPrettyString(N[1]["taiXiuPuttedAll"]["xiu"].AsLong));
        }

        if (txtTotalTai != null && txtTotalXiu != null)
        {
            txtTotalTai.SetText(_toPrettyString(N[1]["taiXiuPuttedAll"]["tai"].AsLong));
            txtTotalXiu.SetText(_toPrettyString(N[1]["taiXiuPuttedAll"]["xiu"].AsLong));
        }

        var state = N[1]["state"].AsInt;
        PlayerPrefs.SetInt("state", state);

        timeLeft = (N[1]["timeLeft"].AsLong) / 1000;
        // The button scale follows the parity of the second, so it pulses once per tick: 12 gives
        // 0.9 and 11 gives 0.8.
        if (timeLeft % 2 == 0)
        {
            btnMiniGame.transform.localScale = new Vector3(0.9f, 0.9f, 0);
        }
        else
        {
            btnMiniGame.transform.localScale = new Vector3(0.8f, 0.8f, 0);
        }

        indexState = state;
        checkState(state);
        if (txtTime != null)
        {
            // Pads to two digits: 9 shows as "09", 10 as "10".
            if (timeLeft >= 10)
            {
                txtTime.text = timeLeft + "";
                txtTimeTaiXiu.text = timeLeft + "";
            }
            else
            {
                txtTime.text = "0" + timeLeft;
                txtTimeTaiXiu.text = "0" + timeLeft;
            }

            // indexState is read again from the packet, and the state 2 animations below run only
            // when txtTime exists.
            indexState = N[1]["state"].AsInt;
            countTai.text = N[1]["countTai"].AsInt.ToString();
            countXiu.text = N[1]["countXiu"].AsInt.ToString();
            currentSectionId = N[1]["sectionId"].AsInt;
            sectionId.text = "#" + currentSectionId;
            if (indexState == 2)
            {
                txtSumTai.GetComponent<Animator>().Play("firstTai");
                txtSumXiu.GetComponent<Animator>().Play("firstXiu");
            }
        }
    }

    /// <summary>
    /// Rebuilds the result history strip from jSONNode, which is filled outside this method. Entry
    /// 0 goes into the reused soiCauItemLast with its animation; entries 1 to 15 each get a new
    /// soiCauItem, 16 entries in all. Each label reads "#section side value (d1#d2#d3)", and
    /// tapping an item opens that section's details.
    /// </summary>
    public void update22()
    {
        panelSoiCau22.GetComponent<ScrollRect>().enabled = false;
        if (soiCauContent.transform.childCount > 0)
        {
            for (int i = 0; i < soiCauContent.transform.childCount; ++i)
            {
                Destroy(soiCauContent.transform.GetChild(i).gameObject);
            }
        }
        // Any exception ends the build at that item, keeps the items made so far, and is
        // swallowed.
        try
        {
            for (int i = 0; i <= 15; ++i)
            {
                if (i != 0)
                {
                    GameObject item = Instantiate(soiCauItem);
                    item.transform.SetParent(soiCauContent.transform);
                    item.transform.localScale = Vector3.one;
                    Vector3 vector3 = item.transform.localPosition;
                    item.transform.localPosition = new Vector3(vector3.x, vector3.y, 0);
                    string taiXiuLabel = "";
                    Image itemImage = item.transform.GetComponent<Image>();
                    if (jSONNode[1]["resultHistorys"][i]["taiXiu"].AsInt == 1)
                    {
                        itemImage.sprite = imgDayKq[1];
                        taiXiuLabel = "Tài";
                    }
                    else
                    {
                        itemImage.sprite = imgDayKq[0];
                        taiXiuLabel = "Xỉu";
                    }
                    // Declared inside the loop body, so each listener captures its own section id
                    // rather than the last one.
                    int sectionId = jSONNode[1]["resultHistorys"][i]["sectionId"].AsInt;
                    item.transform.GetComponent<Button>().onClick.AddListener(() => openDetailsSection(sectionId));
                    item.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "#" + sectionId + " " + taiXiuLabel + " " + jSONNode[1]["resultHistorys"][i]["value"] + " (" + jSONNode[1]["resultHistorys"][i]["dice1"] + "#" + jSONNode[1]["resultHistorys"][i]["dice2"] + "#" + jSONNode[1]["resultHistorys"][i]["dice3"] + ")";
                }
                else
                {
                    soiCauItemLast.SetActive(true);
                    soiCauItemLast.GetComponent<Animator>().Play("taixiu-last");
                    string taiXiuLabel = "";
                    if (jSONNode[1]["resultHistorys"][i]["taiXiu"].AsInt == 1)
                    {

                        soiCauItemLast.GetComponent<Image>().sprite = imgDayKq[1];
                        taiXiuLabel = "Tài";
                    }
                    else
                    {
                        soiCauItemLast.GetComponent<Image>().sprite = imgDayKq[0];
                        taiXiuLabel = "Xỉu";
                    }
                    int sectionId = jSONNode[1]["resultHistorys"][i]["sectionId"].AsInt;
                    // soiCauItemLast is reused on every rebuild, so old listeners are removed
                    // first; otherwise one tap would open several sections.
                    soiCauItemLast.transform.GetComponent<Button>().onClick.RemoveAllListeners();
                    soiCauItemLast.transform.GetComponent<Button>().onClick.AddListener(() => openDetailsSection(sectionId));
                    soiCauItemLast.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "#" + sectionId + " " + taiXiuLabel + " " + jSONNode[1]["resultHistorys"][i]["value"] + " (" + jSONNode[1]["resultHistorys"][i]["dice1"] + "#" + jSONNode[1]["resultHistorys"][i]["dice2"] + "#" + jSONNode[1]["resultHistorys"][i]["dice3"] + ")";
                }
            }
        }
        catch (Exception) { }
    }
    /// <summary>
    /// Requests the next page of tai bets (type 1) for the selected section. The page is
    /// incremented before sending, so right after the detail view opens at page 1 the first call
    /// asks for page 2. isLoadDataTai stays true until rows arrive in showChiTietPhienContent.
    /// </summary>
    public void getDataDetailSectionTai(int sortType = 1, int sortGroup = 0)
    {
        isLoadDataTai = true;
        pageSesstionDetailTai += 1;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("sectionId", selectedSectionId);
        data.Add("pageTai", pageSesstionDetailTai);
        data.Add("type", 1);
        data.Add("pageSize", 50);
        data.Add("sortType", sortType);
        data.Add("sortGroup", sortGroup);

        Managers.Instance.ClientSendEventToServer("tai_xiu_get_details_section", data);
    }
    /// <summary>
    /// Same as the tai request but for xiu (type 2), with its own page counter and isLoadDataXiu
    /// flag.
    /// </summary>
    public void getDataDetailSectionXiu(int sortType = 1, int sortGroup = 0)
    {
        isLoadDataXiu = true;
        pageSesstionDetailXiu += 1;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("sectionId", selectedSectionId);
        data.Add("pageXiu", pageSesstionDetailXiu);
        data.Add("type", 2);
        data.Add("pageSize", 50);
        data.Add("sortType", sortType);
        data.Add("sortGroup", sortGroup);

        Managers.Instance.ClientSendEventToServer("tai_xiu_get_details_section", data);
    }
    
    /// <summary>
    /// On Android and iPhone the first tap only expands the history panel ("show-cau"). A second
    /// tap opens the details and collapses the panel. Other platforms open the details on the first
    /// tap.
    /// </summary>
    private void openDetailsSection(int sectionId)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            StopCoroutine(openDetailsSectionRequest(sectionId));
            if (!isShowCauTo)
            {
                isShowCauTo = true;
                panelSoiCau22.GetComponent<Animator>().Play("show-cau");
            }
            else
            {
                openDetailsSectionRequestNextPre(sectionId);
                isShowCauTo = false;
                panelSoiCau22.GetComponent<Animator>().Play("show-cau-be");
            }
        }
        else
        {
            openDetailsSectionRequestNextPre(sectionId);
        }
    }

    /// <summary>
    /// Waits 1.2 s when the panel is not expanded, or 0 s when it is, then opens the section
    /// details.
    /// </summary>
    private IEnumerator openDetailsSectionRequest(int sectionId)
    {
        if (!isShowCauTo)
        {
            yield return new WaitForSeconds(1.2f);
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }
        openDetailsSectionRequestNextPre(sectionId);

    }
    /// <summary>
    /// Clears both bet lists and shows the panel for sectionId. It then sends a type 0 request with
    /// the current page numbers and collapses the history panel. The dice come from the locally
    /// stored taiXiuResultDic entry, and the Dictionary indexer throws KeyNotFoundException if that
    /// section has no entry. Die values 1 to 6 map to sprite indexes 0 to 5. A sum above 10 lights
    /// tai, otherwise xiu: 11 lights tai, 10 lights xiu.
    /// </summary>
    public void openDetailsSectionRequestNextPre(int sectionId)
    {
        clearContent(chiTietPhienTaiContent);
        clearContent(chiTietPhienXiuContent);
        selectedSectionId = sectionId;
        chiTietPhienPanel.SetActive(true);
        chiTietPhienSectionText.text = "#" + selectedSectionId;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data.Add("sectionId", selectedSectionId);
        data.Add("pageTai", pageSesstionDetailTai);
        data.Add("pageXiu", pageSesstionDetailXiu);
        data.Add("type", 0);
        data.Add("pageSize", 50);
        Managers.Instance.ClientSendEventToServer("tai_xiu_get_details_section", data);
        isShowCauTo = false;
        panelSoiCau22.GetComponent<Animator>().Play("show-cau-be");
        TaiXiuResult taiXiuResult = taiXiuResultDic[sectionId];
        int sumDice = taiXiuResult.dice1 + taiXiuResult.dice2 + taiXiuResult.dice3;
        chiTietPhienTongText.text = sumDice + "";
        chiTietPhienDice1ImageView.sprite = bigFaceOfDice[taiXiuResult.dice1 - 1];
        chiTietPhienDice2ImageView.sprite = bigFaceOfDice[taiXiuResult.dice2 - 1];
        chiTietPhienDice3ImageView.sprite = bigFaceOfDice[taiXiuResult.dice3 - 1];
        if (sumDice > 10)
        {
            imgLightTai.SetActive(true);
            imgLightXiu.SetActive(false);
        }
        else
        {
            imgLightTai.SetActive(false);
            imgLightXiu.SetActive(true);
        }
    }
    /// <summary>
    /// Resets both page counters to 1 so the next opening starts from the first page.
    /// </summary>
    public void _closeChiTietPhienPanel()
    {
        pageSesstionDetailTai = pageSesstionDetailXiu = 1;
        chiTietPhienPanel.SetActive(false);
    }
    /// <summary>
    /// Moves forward while selectedSectionId + 1 &lt; currentSectionId: with current 500, section
    /// 498 steps to 499, and at 499 the button does nothing. Pages and the DoProgress sort settings
    /// reset before the request.
    /// </summary>
    public void _nextChiTietPhienButtonClick()
    {
        if (selectedSectionId + 1 < currentSectionId)
        {
            selectedSectionId += 1;
            pageSesstionDetailTai = pageSesstionDetailXiu = 1;
            DoProgress.instance.TaiCurrentSortType = DoProgress.instance.XiuCurrentSortType = 1;
            DoProgress.instance.TaiCurrentSortGroup = DoProgress.instance.XiuCurrentSortGroup = 0;
            openDetailsSectionRequestNextPre(selectedSectionId);
        }
    }
    /// <summary>
    /// Moves back while selectedSectionId &gt; currentSectionId - 30: with current 500 the lowest
    /// reachable section is 470.
    /// </summary>
    public void _prevChiTietPhienPhienButtonClick()
    {
        if (selectedSectionId > currentSectionId - 30)
        {
            selectedSectionId -= 1;
            pageSesstionDetailTai = pageSesstionDetailXiu = 1;
            DoProgress.instance.TaiCurrentSortType = DoProgress.instance.XiuCurrentSortType = 1;
            DoProgress.instance.TaiCurrentSortGroup = DoProgress.instance.XiuCurrentSortGroup = 0;
            openDetailsSectionRequestNextPre(selectedSectionId);
        }

    }
    public void _nextPageChiTietPhien()
    {
    }
    public void _prevPageChiTietPhien()
    {

    }
    /// <summary>
    /// Static helper that destroys every child; as Destroy is deferred to frame end, the children
    /// are still present until then.
    /// </summary>
    public static void clearContent(GameObject gameObject)
    {
        if (gameObject.transform.childCount > 0)
        {
            for (int i = 0; i < gameObject.transform.childCount; ++i)
            {
                Destroy(gameObject.transform.GetChild(i).gameObject);
            }
        }
    }
    /// <summary>
    /// Reply to tai_xiu_get_details_section. It fills the four summary amounts, hands the data to
    /// logicHideShowBtnNextBackSesstionTX, and appends rows for each non-empty side. Rows are
    /// appended, not replaced, so paging adds under existing rows; only
    /// openDetailsSectionRequestNextPre clears them.
    /// </summary>
    public void tai_xiu_get_details_section(Socket socket, Packet packet, params object[] args)
    {
        var N = JSON.Parse(packet.ToString());
        if (N == null)
        {
            return;
        }
        Utils.showLog(N[1].ToString());
        #region define text
        // long.Parse throws on missing or non-numeric text, which ends the handler before any rows
        // are built.
        chiTietPhienTaiDatText.text = _toPrettyString(long.Parse(N[1]["puttedTai"]));
        chiTietPhienTaiHoanText.text = _toPrettyString(long.Parse(N[1]["backTai"]));
        chiTietPhienXiuHoanText.text = _toPrettyString(long.Parse(N[1]["backXiu"]));
        chiTietPhienXiuDatText.text = _toPrettyString(long.Parse(N[1]["puttedXiu"]));
        #endregion
        logicHideShowBtnNextBackSesstionTX(N[1], panelActionSesstionDetailTaiXiu);
        if (N[1]["tai"] != null && N[1]["tai"].Count > 0)
        {
            showChiTietPhienContent(chiTietPhienTaiContent, chiTietPhienTaiItem, N[1]["tai"], true);
        }
        if (N[1]["xiu"] != null && N[1]["xiu"].Count > 0)
        {
            showChiTietPhienContent(chiTietPhienXiuContent, chiTietPhienXiuItem, N[1]["xiu"], false);
        }
    }
    /// <summary>
    /// Adds one row per array element under content. Both loading flags are cleared whichever side
    /// arrived. Odd rows get the darker colour, giving stripes. The item prefab must have children
    /// named "time", "nickname", "put" and "back", or Find returns null and the row fails.
    /// </summary>
    private void showChiTietPhienContent(GameObject content, GameObject item, JSONNode jsonArray, bool isTai)
    {
        isLoadDataTai = false;
        isLoadDataXiu = false;
        for (int i = 0; i < jsonArray.Count; ++i)
        {
            GameObject itemInstantiate = Instantiate(item);
            itemInstantiate.transform.SetParent(content.transform);
            itemInstantiate.transform.localScale = Vector3.one;
            Vector3 vector3 = itemInstantiate.transform.localPosition;
            itemInstantiate.transform.localPosition = new Vector3(vector3.x, vector3.y, 0);
            if (i % 2 != 0)
            {
                itemInstantiate.GetComponent<Image>().color = new Color32(3, 23, 43, 255);
            }
            else
            {
                itemInstantiate.GetComponent<Image>().color = new Color32(4, 31, 57, 255);
            }
            itemInstantiate.transform.Find("time").GetComponent<Text>().text = jsonArray[i]["time"];
            itemInstantiate.transform.Find("nickname").GetComponent<Text>().text = jsonArray[i]["nickname"];
            itemInstantiate.transform.Find("put").GetComponent<Text>().text = _toPrettyString(jsonArray[i]["putted"].AsLong);
            itemInstantiate.transform.Find("back").GetComponent<Text>().text = _toPrettyString(jsonArray[i]["back"].AsLong);
        }
    }

    /// <summary>
    /// Starts the result reveal. It calls DragHandeler's _ShowBat(true), hides the bowl and
    /// message, and plays the dice animation. It stores the dice and their sum in result for code
    /// that runs after the animation.
    /// </summary>
    public void TAI_XIU_RESULT_NOTIFY(Socket socket, Packet packet, params object[] args)
    {
        var N = JSON.Parse(packet.ToString());

        if (N == null)
        {
            return;
        }

        if (DragHandeler.instance != null)
        {
            DragHandeler.instance._ShowBat(true);
        }
        

        if (bowl != null)
        {
            bowl.SetActive(false);
            imgMess.SetActive(false);
        }
        if (animationDice != null)
        {
            animationDice.SetActive(true);
            animationDice.GetComponent<Animator>().Play("taixiuClub");
        }

        dice1 = N[1]["dice1"].AsInt;
        dice2 = N[1]["dice2"].AsInt; ;
        dice3 = N[1]["dice3"].AsInt; ;
        result = dice1 + dice2 + dice3;
    }
    public void hideTxtNoHu()
    {
        txtNoHu.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the lock flag; updateMoney clears it again whenever it runs.
    /// </summary>
    public void _lockUpdateMoney()
    {
        lockUpdateMoney = true;
    }
    public bool _isLockUpdateMoney()
    {
        return lockUpdateMoney;
    }
    /// <summary>
    /// Clears the lock, then writes gold and the day statistics, but only while txtGold exists.
    /// </summary>
    public void updateMoney()
    {
        lockUpdateMoney = false;
        if (txtGold != null)
        {
            txtGold.text = _toPrettyString(gold);
            updateMyDuDay();
        }
    }
    public void updateMyDuDay()
    {
        txtWinDuDay.text = dayThang + "";
        txtLoseDuDay.text = dayThua + "";
        txtWinMaxDuDay.text = dayMaxThang + "";
        txtLoseMaxDuDay.text = dayMaxThua + "";
    }
    public void SetWidth(int width)
    {
        Width = width;
    }

    public void SetHeight(int height)
    {
        Height = height;
    }

    /// <summary>
    /// Applies the size stored by SetWidth and SetHeight, keeps the current fullscreen mode, and
    /// writes "WxH" into both profile name labels, e.g. "1280x720".
    /// </summary>
    public void OnResize()
    {
        Screen.SetResolution(Width, Height, Screen.fullScreen);
        ProfileUser.Instance.nicknameText.text = Width + "x" + Height;
        ProfileUser.Instance.userNameText.text = Width + "x" + Height;
    }

    /// <summary>
    /// Enlarges btnMiniGame to 0.9 after 0.2 s and keeps isZoomMiniGame true for 2 s. It then
    /// returns the button to 0.8 and sets that scale again 0.1 s later.
    /// </summary>
    private IEnumerator animationBtnMiniGame()
    {
        yield return new WaitForSeconds(0.2f);

        isZoomMiniGame = true;
        btnMiniGame.transform.localScale = new Vector3(0.9f, 0.9f, 0);
        yield return new WaitForSeconds(2f);

        isZoomMiniGame = false;
        btnMiniGame.transform.localScale = new Vector3(0.8f, 0.8f, 0);
        yield return new WaitForSeconds(0.1f);
        btnMiniGame.transform.localScale = new Vector3(0.8f, 0.8f, 0);


    }
    public void checkFocus()
    {
        Debug.Log(isFocusedChat);
    }
    /// <summary>
    /// TextField with Copy&Paste support!
    /// </summary>
    public static string TextField(string value)
    {
        // IMGUI hands out control ids in call order, so the TextField drawn below is expected to
        // get the id one past this one, and no other control call may come between them. A result
        // of 0 means GetControlID returned -1, and the value is returned unchanged without
        // drawing.
        var controlID = GUIUtility.GetControlID("TextField".GetHashCode(), FocusType.Keyboard) + 1;
        if (controlID == 0)
            return value;

        value = HandleCopyPaste(controlID) ?? value;
        return GUILayout.TextField(value);
    }

    public static string HandleCopyPaste(int controlID)
    {
        // Only Ctrl/Cmd+V on this field while it has the focus is taken; any other event is left
        // to the field, and null keeps its value.
        if (controlID != GUIUtility.keyboardControl || Event.current.type != EventType.KeyDown || !(Event.current.control || Event.current.command) || Event.current.keyCode != KeyCode.V)
            return null;
        // Consuming the event stops the text field from also handling the V key press.
        Event.current.Use();
        // The TextEditor state object belongs to the focused control; Paste inserts the clipboard
        // into its text, which then replaces the caller's value.
        var editor = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.keyboardControl);
        editor.Paste();
        Debug.Log("patse " + editor.text);
        return editor.text;
    }

    /// <summary>
    /// While Enter is held, only the first matching case acts: an open alert panel blocks
    /// everything; a logout confirmation is accepted; a non-empty focused chat is sent, cleared and
    /// refocused; a focused register or login field submits unless its click flag is set; otherwise
    /// the chat field is focused when the game view is active. GetKey stays true every frame the
    /// key is down, so the click flags are what stop repeated submits.
    /// </summary>
    void OnGUI()
    {
        if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
        {
            if (panelAlertInformation != null && panelAlertInformation.activeSelf)
            {
                return;
            }
            if (ProfileUser.Instance.panelConfirmLogout != null && ProfileUser.Instance.panelConfirmLogout.activeSelf)
            {
                ProfileUser.Instance.panelConfirmLogout.SetActive(false);
                ProfileUser.Instance.btnLogOut();
            }
            else if (inputChat.isFocused && inputChat.text != null && inputChat.text != string.Empty)
            {
                sendChat();

                inputChat.ActivateInputField();
                inputChat.text = string.Empty;
            }
            else if (LogIn.instance.panelRegister != null && LogIn.instance.panelRegister.activeSelf)
            {
                if ((LogIn.instance.txtTenDN_DK.isFocused || LogIn.instance.txtMatKhau_DK.isFocused || LogIn.instance.txtNhapLaiMK_DK.isFocused))
                {
                    if (!LogIn.instance.isClickRegister)
                    {
                        LogIn.instance.btnSuccess();
                    }

                }
            }
            else if (LogIn.instance.txtTenDN.isFocused || LogIn.instance.txtMatKhau.isFocused)
            {
                if (!LogIn.instance.isClickLogin)
                {
                    LogIn.instance.btnLogInNormal();
                }
            }
            else if (allGamePlayTaiXiu.activeSelf)
            {
                inputChat.ActivateInputField();
            }
        }
        //Chuyen diem cursor qua inputField dieu khien
        if (Input.GetKey(KeyCode.Tab))
        {
            // Tab moves focus from the login name to its password, or in the open register panel
            // from its name field to its password.
            if (LogIn.instance.txtTenDN.isFocused)
            {
                LogIn.instance.txtMatKhau.ActivateInputField();
            }
            else if (LogIn.instance.panelRegister != null && LogIn.instance.panelRegister.activeSelf && LogIn.instance.txtTenDN_DK.isFocused)
            {
                LogIn.instance.txtMatKhau_DK.ActivateInputField();

            }
        }
    }
}
