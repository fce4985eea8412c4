/*
 * Handles socket.io server events for several mini games in this part of GameManager, and drives
 * their boards and history tables. Each handler takes the same socket, packet and args parameters,
 * parses the packet text with SimpleJSON and reads its data from element 1 of the parsed array.
 * Tai Xiu events fill a top list, a chart, a bead list and a streak grid held in the col columns.
 * Notifications are queued in _lstString for the scrolling ticker in displayCharacter, which
 * shares the checkMessage flag with MESSAGE_NOTIFY. Bom Tan spin results fill shared lists before
 * the RotateItemsBomTan coroutine starts, and the Cao Thap methods send start and choice requests
 * tagged with roomIDMiniCaoThap.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System.Collections.Generic;
using BestHTTP.SocketIO;
using SimpleJSON;
using DG.Tweening;

public partial class GameManager : MonoBehaviour
{

    #region Tai Xiu

    /// <summary>
    /// Rebuilds the Tai Xiu top list from scratch on each event. Old rows are destroyed first, and
    /// each entry in listTaiXiuTop then gets one new topTaiXiuItem row in order.
    /// </summary>
    private void tai_xiu_top(Socket socket, Packet packet, params object[] args)
    {
        // Unity's Destroy takes effect only at the end of the frame, so childCount stays the same
        // during this loop and GetChild(i) reaches every old row.
        if (topTaiXiuContent.transform.childCount > 0)
        {
            for (int i = 0; i < topTaiXiuContent.transform.childCount; i++)
            {
                Destroy(topTaiXiuContent.transform.GetChild(i).gameObject);
            }
        }

        JSONNode gameInfo = JSON.Parse(packet.ToString());
        // The old rows are already gone at this point, so an unparsable packet, a missing panel or
        // an empty list leaves the top board empty rather than stale.
        if (gameInfo == null) { return; }
        Utils.showLog(gameInfo[1].ToString());

        if (topTaiXiuPanel == null) { return; }

        if (gameInfo[1]["listTaiXiuTop"].Count == 0)
        {
            return;
        }

        // The outer loop runs once, so each entry gets exactly one row.
        for (int j = 0; j < 1; j++)
        {
            for (int i = 0; i < gameInfo[1]["listTaiXiuTop"].Count; i++)
            {
                GameObject item = Instantiate(topTaiXiuItem);
                item.transform.SetParent(topTaiXiuContent.transform);
                item.transform.localScale = Vector3.one;
                Vector3 posit = item.transform.localPosition;

                // Rows alternate between two dark fills by index parity, so even indices 0, 2 and
                // so on get the second colour. The Mini Ba Cay history table uses the same
                // colours.
                if (i % 2 != 0)
                {
                    item.GetComponent<Image>().color = new Color32(3, 23, 43, 255);
                }
                else
                {
                    item.GetComponent<Image>().color = new Color32(4, 31, 57, 255);
                }


                item.transform.localPosition = new Vector3(posit.x, posit.y, 0f);

                // Only the first three ranks get a medal sprite from imgTop. Every later row keeps
                // its img object but sets its alpha to 0, which hides the icon without changing
                // the row layout.
                if (i == 0)
                {
                    item.transform.Find("img").GetComponent<Image>().sprite = imgTop[0];
                }
                else if (i == 1)
                {
                    item.transform.Find("img").GetComponent<Image>().sprite = imgTop[1];
                }
                else if (i == 2)
                {
                    item.transform.Find("img").GetComponent<Image>().sprite = imgTop[2];
                }
                else
                {
                    item.transform.Find("img").GetComponent<Image>().color = new Color32(255, 255, 255, 0);
                }


                // The rank shown is one-based, so entry 0 shows "1". Money goes through
                // _toPrettyString as a long.
                item.transform.Find("STT").GetComponent<Text>().text = (i + 1) + string.Empty;
                item.transform.Find("money").GetComponent<Text>().text = instance._toPrettyString(gameInfo[1]["listTaiXiuTop"][i]["money"].AsLong);
                item.transform.Find("nickname").GetComponent<Text>().text = gameInfo[1]["listTaiXiuTop"][i]["nickname"];
            }
        }

    }

    /// <summary>
    /// Rebuilds every Tai Xiu history view from one resultHistorys array. It fills the two charts
    /// and the title, the bead list with its totals, then the streak grid of up to 23 columns and
    /// its totals. The bead part runs only when there are more than 24 entries, but the streak grid
    /// is rebuilt on every call. The parsed node is also kept in jSONNode.
    /// </summary>
    private void TAI_XIU_RESULT_HISTORY(Socket socket, Packet packet, params object[] args)
    {
        // These two objects are templates that get cloned further down. Keeping them hidden stops
        // them from showing up as beads themselves, and each clone is switched on after it is
        // made.
        itemTaiSoiCau.SetActive(false);
        itemXiuSoiCau.SetActive(false);

        JSONNode gameInfo = JSON.Parse(packet.ToString());

        // Every cell of every streak column is hidden first, so cells from a longer earlier
        // history don't stay visible when the new grid has fewer cells.
        if (instance.col.Count != 0)
        {
            for (int j = 0; j < instance.col.Count; j++)
            {
                for (int i = 0; i < instance.col[j].transform.childCount; i++)
                {
                    instance.col[j].transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        jSONNode = gameInfo;

        // Both chart datasets are replaced with fresh objects before they are refilled, so no
        // points are left over from the last event.
        TaiXiuSoiCauManager2.instance.dataSet = new CP.ProChart.ChartData2D();
        TaiXiuSoiCauManager1.instance.dataSet = new CP.ProChart.ChartData2D();

        if (gameInfo[1]["resultHistorys"].Count > 24)
        {
            // update22 runs only on the first long enough history after isFirst was set, because
            // the flag is cleared here.
            if (isFirst)
            {
                isFirst = false;

                update22();
            }

            // The 24 newest-indexed entries are written in reverse. Chart slot i takes entry 23 -
            // i, so entry 0 ends up in slot 23 and entry 23 in slot 0. The three dice go to chart
            // 2 as series 0 to 2, and the total goes to chart 1. The line chart is redrawn after
            // each slot is filled.
            for (int i = 23; i >= 0; i--)
            {
                TaiXiuSoiCauManager2.instance.dataSet[0, i] = gameInfo[1]["resultHistorys"][23 - i]["dice1"].AsInt;
                TaiXiuSoiCauManager2.instance.dataSet[1, i] = gameInfo[1]["resultHistorys"][23 - i]["dice2"].AsInt;
                TaiXiuSoiCauManager2.instance.dataSet[2, i] = gameInfo[1]["resultHistorys"][23 - i]["dice3"].AsInt;

                TaiXiuSoiCauManager1.instance.dataSet[0, i] = gameInfo[1]["resultHistorys"][23 - i]["value"].AsInt;

                TaiXiuSoiCauManager1.instance.showLineChart1();
            }

            string taiXiuLabel = string.Empty;

            // A taiXiu code of 2 gives the Xỉu label, and any other code gives Tài. The title is
            // built from entry 0's section id, that label and its three dice.
            if (gameInfo[1]["resultHistorys"][0]["taiXiu"].AsInt == 2)
            {
                taiXiuLabel = "Xỉu";
            }
            else
            {
                taiXiuLabel = "Tài";
            }

            instance.titleSoiCauText.text = "Phiên #" + gameInfo[1]["resultHistorys"][0]["sectionId"] + "    " + taiXiuLabel + " (" + gameInfo[1]["resultHistorys"][0]["dice1"] + "-" + gameInfo[1]["resultHistorys"][0]["dice2"] + "-" + gameInfo[1]["resultHistorys"][0]["dice3"] + ")";

            #region Soi CaU Common

            // Old beads are destroyed here. As in the top list, Destroy is deferred, so indexing
            // by i still reaches every child.
            if (contentSoiCau.transform.childCount > 0)
            {
                for (int i = 0; i < contentSoiCau.transform.childCount; i++)
                {
                    Destroy(contentSoiCau.transform.GetChild(i).gameObject);
                }
            }

            var taiXiuCount = gameInfo[1]["resultHistorys"].Count;

            int countTai = 0;
            int countXiu = 0;
            taiXiuResultDic = new Dictionary<int, TaiXiuResult>();
            // The bead value comes from the mirrored index taiXiuCount - i - 1, so the first bead
            // shows the last entry. The dice and sectionId are read from index i. If a sectionId
            // repeats, the first one stored stays in taiXiuResultDic.
            for (int i = 0; i < taiXiuCount; i++)
            {
                TaiXiuResult taiXiuResult = new TaiXiuResult();

                var result = gameInfo[1]["resultHistorys"][taiXiuCount - i - 1]["value"].AsInt;
                taiXiuResult.dice1 = gameInfo[1]["resultHistorys"][i]["dice1"].AsInt;
                taiXiuResult.dice2 = gameInfo[1]["resultHistorys"][i]["dice2"].AsInt;
                taiXiuResult.dice3 = gameInfo[1]["resultHistorys"][i]["dice3"].AsInt;

                var sectionId = gameInfo[1]["resultHistorys"][i]["sectionId"].AsInt;

                if (!taiXiuResultDic.ContainsKey(sectionId))
                {
                    taiXiuResultDic.Add(sectionId, taiXiuResult);
                }

                GameObject item = null;

                // A total below 11 makes a Xỉu bead and adds to countXiu, and any other total
                // makes a Tài bead. For example, a total of 10 is Xỉu and a total of 11 is Tài.
                if (result < 11)
                {
                    item = Instantiate(itemXiuSoiCau);
                    countXiu++;
                }
                else
                {
                    item = Instantiate(itemTaiSoiCau);
                    countTai++;
                }

                item.SetActive(true);
                item.transform.SetParent(contentSoiCau.transform);
                item.transform.localScale = Vector3.one;


                item.GetComponentInChildren<Text>().text = result + string.Empty;

            }

            countTaiSoiCauText.text = countTai + string.Empty;
            countXiuSoiCauText.text = countXiu + string.Empty;

            #endregion Soi CaU Common
        }



        // This part splits the history into streak columns. dts holds the taiXiu codes for each
        // column key and dtsIndex holds the totals that match them, so both must stay in step key
        // by key.
        int taiS = 0;
        int xiuS = 0;

        int countTemp = 0;

        int keyIndex = 0;

        // If dts was never created, the grid and its counters are left as they are, although the
        // cells have already been hidden above.
        if (dts == null) { return; }

        if (dts.Count != 0)
        {
            dts.Clear();
        }

        if (dtsIndex.Count != 0)
        {
            dtsIndex.Clear();
        }

        // After Clear both dictionaries are empty, so key 0 is always made here. It is then seeded
        // with entry 0 before the loop compares each entry with the next one.
        if (!dts.ContainsKey(keyIndex))
        {
            dts.Add(keyIndex, new List<int>());
        }

        if (!dtsIndex.ContainsKey(keyIndex))
        {
            dtsIndex.Add(keyIndex, new List<int>());
        }

        if (countTemp == 0)
        {
            dts[keyIndex].Add(gameInfo[1]["resultHistorys"][0]["taiXiu"].AsInt);
            dtsIndex[keyIndex].Add(gameInfo[1]["resultHistorys"][0]["value"].AsInt);
        }

        // An entry whose code matches the previous one is added to the current key while that key
        // holds fewer than 5 items. A sixth matching entry, or any change of code, starts the next
        // key. For example, the codes 1,1,2,2,2,2,2,2 give key 0 = [1,1], key 1 = [2,2,2,2,2] and
        // key 2 = [2].
        for (; countTemp < gameInfo[1]["resultHistorys"].Count - 1; countTemp++)
        {
            if (gameInfo[1]["resultHistorys"][countTemp]["taiXiu"].AsInt == gameInfo[1]["resultHistorys"][countTemp + 1]["taiXiu"].AsInt)
            {
                if (dts[keyIndex].Count < 5)
                {
                    dts[keyIndex].Add(gameInfo[1]["resultHistorys"][countTemp + 1]["taiXiu"].AsInt);
                    dtsIndex[keyIndex].Add(gameInfo[1]["resultHistorys"][countTemp + 1]["value"].AsInt);
                }
                else
                {
                    keyIndex++;
                    if (!dts.ContainsKey(keyIndex))
                    {
                        dts.Add(keyIndex, new List<int>());
                    }

                    // Keys only ever grow after the clear, so this branch always runs. The new
                    // key's dtsIndex list starts with the same entry whose code goes into dts just
                    // below.
                    if (!dtsIndex.ContainsKey(keyIndex))
                    {
                        dtsIndex.Add(keyIndex, new List<int>());
                        dtsIndex[keyIndex].Add(gameInfo[1]["resultHistorys"][countTemp + 1]["value"].AsInt);
                    }

                    dts[keyIndex].Add(gameInfo[1]["resultHistorys"][countTemp + 1]["taiXiu"].AsInt);
                }
            }
            else
            {
                keyIndex++;
                if (!dts.ContainsKey(keyIndex))
                {
                    dts.Add(keyIndex, new List<int>());
                }

                if (!dtsIndex.ContainsKey(keyIndex))
                {
                    dtsIndex.Add(keyIndex, new List<int>());
                    dtsIndex[keyIndex].Add(gameInfo[1]["resultHistorys"][countTemp + 1]["value"].AsInt);
                }

                dts[keyIndex].Add(gameInfo[1]["resultHistorys"][countTemp + 1]["taiXiu"].AsInt);
            }
        }

        #region Soi Cau 23 Col

        int countAllKey = dts.Count;
        // With more than 23 keys, only keys 0 to 22 are kept. Key 0 is drawn in col[22], and each
        // later key steps one column to the left down to col[0].
        if (countAllKey > 23)
        {
            int startColIndex = 22;

            for (int i = 0; i < countAllKey; i++)
            {
                if (i > 22)
                {
                    dts.Remove(i);
                    dtsIndex.Remove(i);
                }
            }

            // dict holds each key's totals in reverse order. Cell j therefore shows the total that
            // was added last minus j, while its colour comes from dts[i][j]. Every item in one key
            // has the same code, so the colours still match.
            Dictionary<int, List<int>> dict = new Dictionary<int, List<int>>();
            for (int i = 0; i < dtsIndex.Count; i++)
            {
                if (!dict.ContainsKey(i))
                {
                    dict.Add(i, new List<int>());
                }

                for (int j = dtsIndex[i].Count - 1; j >= 0; j--)
                {
                    dict[i].Add(dtsIndex[i][j]);
                }
            }

            for (int i = 0; i < 23; i++)
            {
                // Each column needs at least as many child cells as its key has items, which is at
                // most 5. Cells are switched back on here after the reset at the top.
                for (int j = dict[i].Count - 1; j >= 0; j--)
                {
                    col[startColIndex].transform.GetChild(j).gameObject.SetActive(true);
                    col[startColIndex].transform.GetChild(j).GetChild(0).GetComponent<Text>().text = dict[i][j].ToString();

                    // Code 1 gets orange text and adds to taiS, and code 2 gets white text and
                    // adds to xiuS. The totals therefore count only the cells drawn, not the whole
                    // history.
                    if (dts[i][j] == 1)
                    {
                        taiS++;
                        col[startColIndex].transform.GetChild(j).GetChild(0).GetComponent<Text>().color = new Color32(255, 142, 0, 255);
                    }
                    else if (dts[i][j] == 2)
                    {
                        xiuS++;
                        col[startColIndex].transform.GetChild(j).GetChild(0).GetComponent<Text>().color = Color.white;
                    }
                }
                startColIndex--;
            }
        }
        #endregion Soi Cau 23 Col
        else
        {
            #region Soi Cau 23 Col

            // This path handles 23 or fewer keys. It builds the same reversed totals as above and
            // draws every key, so col needs at least countAllKey columns.
            Dictionary<int, List<int>> dict = new Dictionary<int, List<int>>();
            for (int i = 0; i < dtsIndex.Count; i++)
            {
                if (!dict.ContainsKey(i))
                {
                    dict.Add(i, new List<int>());
                }

                for (int j = dtsIndex[i].Count - 1; j >= 0; j--)
                {
                    dict[i].Add(dtsIndex[i][j]);
                }
            }

            // Key 0 goes into col[countAllKey - 1] and later keys step down. Example: with 5 keys,
            // keys 0 to 4 go to col[4] down to col[0].
            int startColIndex = countAllKey - 1;

            for (int i = 0; i < countAllKey; i++)
            {
                for (int j = dict[i].Count - 1; j >= 0; j--)
                {
                    col[startColIndex].transform.GetChild(j).gameObject.SetActive(true);
                    col[startColIndex].transform.GetChild(j).GetChild(0).GetComponent<Text>().text = dict[i][j].ToString();

                    if (dts[i][j] == 1)
                    {
                        taiS++;
                        col[startColIndex].transform.GetChild(j).GetChild(0).GetComponent<Text>().color = new Color32(255, 142, 0, 255);
                    }
                    else if (dts[i][j] == 2)
                    {
                        xiuS++;
                        col[startColIndex].transform.GetChild(j).GetChild(0).GetComponent<Text>().color = Color.white;
                    }
                }

                startColIndex--;
            }
            #endregion Soi Cau 23 Col
        }

        // The streak totals are written only when their text fields exist. This is separate from
        // the bead totals written earlier.
        if (countSoiCauTai != null)
        {
            countSoiCauTai.text = string.Empty + taiS;
        }

        if (countSoiCauXiu != null)
        {
            countSoiCauXiu.text = xiuS + string.Empty;
        }
    }



    /// <summary>
    /// Queues a server notice for the ticker and sets checkMessage, so displayCharacter takes its
    /// next line from the queue instead of the greeting. Once 20 notices are waiting, new ones are
    /// dropped. countOfList copies the queue length after each event.
    /// </summary>
    private void MESSAGE_NOTIFY(Socket socket, Packet packet, params object[] args)
    {
        JSONNode gameInfo = JSON.Parse(packet.ToString());
        checkMessage = true;

        if (_lstString.Count < 20)
        {
            _lstString.Add(gameInfo[1]["message"]);
        }

        countOfList = _lstString.Count;
    }

    /// <summary>
    /// Sends one chat line, with its nickname, text and user type, to DoProgress when that object
    /// exists. Otherwise the message is only logged.
    /// </summary>
    private void TAI_XIU_SEND_CHAT_NOTIFY(Socket socket, Packet packet, params object[] args)
    {
        JSONNode gameInfo = JSON.Parse(packet.ToString());
        if (gameInfo == null) { return; }
        Utils.showLog(gameInfo[1].ToString());
        if (DoProgress.instance != null)
        {
            DoProgress.instance._AddTaiXiuChat(gameInfo[1]["nickname"], gameInfo[1]["text"], gameInfo[1]["userType"].AsInt);
        }
    }



    /// <summary>
    /// Runs a two-line ticker in which mess and mess1 scroll left one after the other. Movement is
    /// scaled by Time.deltaTime, so the method expects a call every frame. Each text takes the
    /// oldest queued notice when checkMessage is set, and the login greeting otherwise.
    /// </summary>
    public void displayCharacter()
    {
        string greeting = string.Empty;

        if (LogIn.instance != null && LogIn.instance.isLogin)
        {
            greeting = "Chúc các bạn chơi game vui vẻ!";
        }
        else
        {
            greeting = "Hãy đăng nhập để chơi game, Cổng game tốt nhất Việt Nam!";
        }

        // checkMess makes sure mess picks its text only once per pass. Without it, a new queue
        // item would be taken off the front every frame.
        if (!checkMess)
        {
            if (!checkMessage)
            {
                mess.gameObject.SetActive(true);
                mess.text = greeting;
            }
            else if (this._lstString.Count > 0 && checkMessage)
            {
                mess.gameObject.SetActive(true);
                mess.text = this._lstString[0];
                // Removing the item makes the queue first-in, first-out. checkMessage follows
                // whether anything is left, so the greeting comes back once the queue runs dry.
                _lstString.RemoveAt(0);

                if (this._lstString.Count > 0)
                {
                    checkMessage = true;
                }
                else
                {
                    checkMessage = false;
                }
            }
            checkMess = true;
        }

        if (mess.gameObject.activeInHierarchy)
        {
            mess.GetComponent<RectTransform>().Translate(Vector3.left * 1.5f * Time.deltaTime);
        }

        // Once mess has moved its full width past the left edge, mess1 is switched on and filled
        // once, with checkMess1 as the latch. This has to run before the reset below, because that
        // reset moves mess back to x = 596 and would stop this condition from ever being true.
        if (mess.GetComponent<RectTransform>().localPosition.x <= -mess.GetComponent<RectTransform>().rect.width)
        {
            mess1.gameObject.SetActive(true);
            if (!checkMess1)
            {
                if (!checkMessage)
                {
                    mess1.text = greeting;
                }
                else if (this._lstString.Count > 0 && checkMessage)
                {
                    mess1.text = this._lstString[0];
                    _lstString.RemoveAt(0);

                    if (this._lstString.Count > 0)
                    {
                        this.checkMessage = true;
                    }
                    else
                    {
                        this.checkMessage = false;
                    }
                }
                checkMess1 = true;
            }
        }


        // mess is cleared, moved back to its start position and hidden, but checkMess stays set.
        // This keeps mess out of the way until mess1 finishes its pass.
        if (mess.GetComponent<RectTransform>().localPosition.x <= -mess.GetComponent<RectTransform>().rect.width)
        {
            mess.text = string.Empty;
            mess.GetComponent<RectTransform>().anchoredPosition = new Vector3(596f, 0, 0);
            mess.gameObject.SetActive(false);
        }

        // When mess1 leaves the screen, both latches are cleared and mess is shown again. On the
        // next call mess picks fresh text, which restarts the cycle.
        if (mess1.GetComponent<RectTransform>().localPosition.x <= -mess1.GetComponent<RectTransform>().rect.width)
        {
            mess1.text = string.Empty;
            mess1.GetComponent<RectTransform>().anchoredPosition = new Vector3(596f, 0, 0);
            mess1.gameObject.SetActive(false);
            checkMess = false;
            checkMess1 = false;
            mess.gameObject.SetActive(true);
        }

        if (mess1.gameObject.activeInHierarchy)
        {
            mess1.GetComponent<RectTransform>().Translate(Vector3.left * 1.5f * Time.deltaTime);
        }
    }

    #endregion

    #region Mini Bom Tan

    /// <summary>
    /// Empties the list in place rather than replacing it, so anything else holding the same list
    /// sees it empty.
    /// </summary>
    public void clearList(List<int> lstInt)
    {
        if (lstInt.Count != 0)
        {
            lstInt.Clear();
        }
    }

    /// <summary>
    /// Applies a Bom Tan spin result. The self-spin button is shown even when the server reports an
    /// error. A status of 1 shows the server message and stops there. Otherwise the old win display
    /// is reset, the result lists are refilled and the reel coroutine is started.
    /// </summary>
    private void MINI_BOM_TAN_START(Socket socket, Packet packet, params object[] args)
    {
        BomTanManager.instance.btnTuQuayActive.SetActive(true);
        JSONNode responsObject = JSON.Parse(packet.ToString());

        if (responsObject[1]["status"].AsInt == 1)
        {
            ProfileUser.Instance.showAlertInfomationPanel(responsObject[1]["message"]);
            return;
        }
        // Money updates are unlocked before the spin animation starts.
        lockUpdateMoney = false;

        for (int i = 0; i < txtMoneyWinBomTan.Count; i++)
        {
            if (txtMoneyWinBomTan[i] != null)
            {
                txtMoneyWinBomTan[i].SetActive(false);
            }
        }

        // Each symbol's scale animation is turned off, its scale is reset to 1 and the symbol is
        // hidden. This way no highlight from the last spin carries over.
        for (int i = 0; i < diamondElement.Count; i++)
        {
            if (diamondElement[i].gameObject != null)
            {
                diamondElement[i].gameObject.GetComponent<Animator>().SetBool("isScale", false);
                diamondElement[i].transform.localScale = Vector3.one;
                diamondElement[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < lstSprResutWinlLine.Count; i++)
        {
            if (lstSprResutWinlLine[i].gameObject != null)
            {
                lstSprResutWinlLine[i].SetActive(false);
            }
        }


        // The four result lists are cleared and refilled in place, so their contents always come
        // from this response only.
        clearList(moneyWinBomTan);
        clearList(indexResultMiniBomTanItems);
        clearList(indexResultMiniBomTanBonus);
        clearList(indexResultWinLines);


        baseMoneyWin = responsObject[1]["baseMoneyWin"].AsInt;
        totalBonusMoneyWin1 = responsObject[1]["totalBounusMoneyWin1"].AsInt;
        totalBonusMoneyWin2 = responsObject[1]["totalBounusMoneyWin2"].AsInt;

        // moneyWinBomTan always holds three values in this order: the base win, then bonus 1, then
        // bonus 2. The same values are also stored in separate fields above.
        moneyWinBomTan.Add(responsObject[1]["baseMoneyWin"].AsInt);
        moneyWinBomTan.Add(responsObject[1]["totalBounusMoneyWin1"].AsInt);
        moneyWinBomTan.Add(responsObject[1]["totalBounusMoneyWin2"].AsInt);

        if (responsObject[1]["slotMachines"].Count != 0)
        {
            for (int j = 0; j < responsObject[1]["slotMachines"].Count; j++)
            {
                indexResultMiniBomTanItems.Add(responsObject[1]["slotMachines"][j].AsInt);
            }
        }

        if (responsObject[1]["bonus"].Count != 0)
        {
            for (int j = 0; j < responsObject[1]["bonus"].Count; j++)
            {
                indexResultMiniBomTanBonus.Add(responsObject[1]["bonus"][j].AsInt);
            }
        }

        if (responsObject[1]["winLines"].Count != 0)
        {
            for (int j = 0; j < responsObject[1]["winLines"].Count; j++)
            {
                indexResultWinLines.Add(responsObject[1]["winLines"][j].AsInt);
            }
        }

        // Each slotMachines value is a symbol index into sprItems. diamondElement needs at least
        // as many entries as the response has slots.
        for (int j = 0; j < responsObject[1]["slotMachines"].Count; j++)
        {
            if (diamondElement[j] != null)
            {
                diamondElement[j].GetComponent<UnityEngine.UI.Image>().sprite = sprItems[indexResultMiniBomTanItems[j]];
            }
        }

        // The coroutine starts only after every list and sprite has been set.
        StartCoroutine(RotateItemsBomTan(100f));
    }

    /// <summary>
    /// Rebuilds the Bom Tan history table. The table is found by the fixed child path 0/0/0 under
    /// the panel. It is cleared before status is checked, so a non-zero status leaves it empty. The
    /// next and back buttons are updated from the same payload.
    /// </summary>
    private void MINI_BOM_TAN_PLAY_HISTORY(Socket socket, Packet packet, params object[] args)
    {
        JSONNode responsObject = JSON.Parse(packet.ToString());
        if (panelHisroryMiniBomTan == null)
        {
            return;
        }
        var tableHistory = panelHisroryMiniBomTan.transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
        if (tableHistory == null)
        {
            return;
        }
        var status = responsObject[1]["status"].AsInt;
        UIManager.instance._ClearContent(tableHistory);
        if (status == 0)
        {
            JSONNode miniBomTanPlayHistories = responsObject[1]["miniBomTanPlayHistories"];
            logicHideShowBtnNextBack(responsObject[1], panelActionHisBomTan, pageBomTan);
            if (miniBomTanPlayHistories.Count > 0)
            {
                int countPage = miniBomTanPlayHistories.Count - lstPanelHistoryMiniBomTan.Count;

                for (int i = 0; i < miniBomTanPlayHistories.Count; i++)
                {
                    GameObject item = Instantiate(prefabHisroryMiniBomTan);
                    item.transform.SetParent(tableHistory.transform);
                    item.transform.localScale = Vector3.one;
                    var result = miniBomTanPlayHistories[i]["result"].AsInt;
                    Vector3 posit = item.transform.localPosition;
                    item.transform.localPosition = new Vector3(posit.x, posit.y, 0f);
                    // A result of 0 and a result of 1 each get their own label, and every other
                    // value shares a third label.
                    switch (result)
                    {
                        case 0:
                            item.transform.Find("ketqua").GetComponent<Text>().text = "Không trúng";
                            break;
                        case 1:
                            item.transform.Find("ketqua").GetComponent<Text>().text = "Nổ hũ";
                            break;
                        default:
                            item.transform.Find("ketqua").GetComponent<Text>().text = "Trúng";
                            break;
                    }
                    item.transform.Find("phien").GetComponent<Text>().text = miniBomTanPlayHistories[i]["session"];
                    item.transform.Find("time").GetComponent<Text>().text = miniBomTanPlayHistories[i]["time"];
                    item.transform.Find("cuoc").GetComponent<Text>().text = instance._toPrettyString(miniBomTanPlayHistories[i]["bet"].AsLong);
                    item.transform.Find("nhan").GetComponent<Text>().text = instance._toPrettyString(miniBomTanPlayHistories[i]["receiveMoney"].AsLong);
                    item.transform.Find("sodu").GetComponent<Text>().text = instance._toPrettyString(miniBomTanPlayHistories[i]["surplusMoney"].AsLong);
                    
                }
            }
        }
    }

    #endregion

    /// <summary>
    /// The maintenance notice is shown only when _isShowGold returns true. Otherwise the event is
    /// ignored.
    /// </summary>
    private void SYSTEM_MAINTENANCE_NOTIFY(Socket socket, Packet packet, params object[] args)
    {
        if (!_isShowGold())
        {
            return;
        }
        
        JSONNode responsObject = JSON.Parse(packet.ToString());
        ProfileUser.Instance.showAlertInfomationPanel(responsObject[1]["message"]);
    }


    #region Mini Ba Cay

    /// <summary>
    /// Rebuilds the Mini Ba Cay history table when the status is 0, after updating the paging
    /// buttons. The rows use the same alternating colours as the Tai Xiu top list. Money columns go
    /// through _toPrettyString, while the session, time and result text are shown as received.
    /// </summary>
    private void MINI_BA_CAY_PLAY_HISTORY(Socket socket, Packet packet, params object[] args)
    {
        JSONNode responsObject = JSON.Parse(packet.ToString());
        if (panelHitoryMini3Cay == null)
        {
            return;
        }
        var tableHistory = panelHitoryMini3Cay.transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
        if (tableHistory == null)
        {
            return;
        }
        var status = responsObject[1]["status"].AsInt;
        if (status == 0)
        {
            logicHideShowBtnNextBack(responsObject[1], panelActionHistory3Cay, pageHistoryGame3Cay);
            JSONNode miniBaCayPlayHistories = responsObject[1]["miniBaCayPlayHistories"];

            // Old rows are cleared and rebuilt only when the first session differs from
            // sessionFakeMini3Cay; otherwise the current rows stay.
            if (sessionFakeMini3Cay != miniBaCayPlayHistories[0]["session"])
            {
                UIManager.instance._ClearContent(contentHistoryMini3Cay);
                if (miniBaCayPlayHistories.Count > 0)
                {
                    for (int i = 0; i < miniBaCayPlayHistories.Count; i++)
                    {
                        GameObject item = Instantiate(prefabHistoryMini3Cay);
                        item.transform.SetParent(contentHistoryMini3Cay.transform);
                        item.transform.localScale = Vector3.one;
                        Vector3 posit = item.transform.localPosition;

                        if (i % 2 != 0)
                        {
                            item.GetComponent<Image>().color = new Color32(3, 23, 43, 255);
                        }
                        else
                        {
                            item.GetComponent<Image>().color = new Color32(4, 31, 57, 255);
                        }

                        item.transform.localPosition = new Vector3(posit.x, posit.y, 0f);

                        item.transform.Find("phien").GetComponent<Text>().text = miniBaCayPlayHistories[i]["session"];
                        item.transform.Find("tiendat").GetComponent<Text>().text = instance._toPrettyString(miniBaCayPlayHistories[i]["bet"].AsLong);
                        item.transform.Find("time").GetComponent<Text>().text = miniBaCayPlayHistories[i]["time"];
                        item.transform.Find("result").GetComponent<Text>().text = miniBaCayPlayHistories[i]["result"];
                        item.transform.Find("nhan").GetComponent<Text>().text = instance._toPrettyString(miniBaCayPlayHistories[i]["receiveMoney"].AsLong);
                        item.transform.Find("sodu").GetComponent<Text>().text = instance._toPrettyString(miniBaCayPlayHistories[i]["surplusMoney"].AsLong);
                        
                    }
                }
            }
        }
    }

    #endregion


    #region Mini Cao Thap

    /// <summary>
    /// Resets every pooled Cao Thap history element through its CaoThapHistoryElement component and
    /// then hides it. The objects themselves are kept, not destroyed.
    /// </summary>
    void ClearHistoryCaoThap()
    {
        if (lstPanelHistoryMiniCaoThap.Count != 0)
        {
            for (int i = 0; i < lstPanelHistoryMiniCaoThap.Count; i++)
            {
                lstPanelHistoryMiniCaoThap[i].GetComponent<CaoThapHistoryElement>().Clear();
                lstPanelHistoryMiniCaoThap[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Works like the Ba Cay history. With status 0 it updates paging, and it rebuilds
    /// contentHistoryCapThap only when the first session differs from sessionFakeCaoThap. Each row
    /// also shows the number of guesses taken from soLuotDoan.
    /// </summary>
    private void MINI_CAO_THAP_PLAY_HISTORY(Socket socket, Packet packet, params object[] args)
    {
        JSONNode responsObject = JSON.Parse(packet.ToString());
        if (panelHisroryMiniCaoThap == null)
        {
            return;
        }
        var status = responsObject[1]["status"].AsInt;
        if (status == 0)
        {
            JSONNode miniCaoThapPlayHistories = responsObject[1]["miniCaoThapPlayHistories"];
            logicHideShowBtnNextBack(responsObject[1], panelActionHistoryMiniCapThap, pageHistoryMiniCaoThap);
            if (sessionFakeCaoThap != miniCaoThapPlayHistories[0]["session"])
            {
                UIManager.instance._ClearContent(contentHistoryCapThap);
                if (miniCaoThapPlayHistories.Count > 0)
                {
                    for (int i = 0; i < miniCaoThapPlayHistories.Count; i++)
                    {
                        GameObject item = Instantiate(itemHistoryCapThap);
                        item.transform.SetParent(contentHistoryCapThap.transform);
                        item.transform.localScale = Vector3.one;
                        Vector3 posit = item.transform.localPosition;
                        item.transform.localPosition = new Vector3(posit.x, posit.y, 0f);
                        item.transform.Find("phien").GetComponent<Text>().text = miniCaoThapPlayHistories[i]["session"];
                        item.transform.Find("tiendat").GetComponent<Text>().text = instance._toPrettyString(miniCaoThapPlayHistories[i]["bet"].AsLong);
                        item.transform.Find("time").GetComponent<Text>().text = miniCaoThapPlayHistories[i]["time"];
                        item.transform.Find("result").GetComponent<Text>().text = miniCaoThapPlayHistories[i]["result"];
                        item.transform.Find("turn").GetComponent<Text>().text = miniCaoThapPlayHistories[i]["soLuotDoan"];
                        item.transform.Find("nhan").GetComponent<Text>().text = instance._toPrettyString(miniCaoThapPlayHistories[i]["receiveMoney"].AsLong);
                        item.transform.Find("sodu").GetComponent<Text>().text = instance._toPrettyString(miniCaoThapPlayHistories[i]["surplusMoney"].AsLong);

                    }
                }
            }
        }
    }

    private void MINI_CAO_THAP_START(Socket socket, Packet packet, params object[] args)
    {
        JSONNode responsObject = JSON.Parse(packet.ToString());
    }

    /// <summary>
    /// Hides both guess buttons, then sends the start request twice: first with no payload, then
    /// with roomIDMiniCaoThap.
    /// </summary>
    public void StartMiniCaoThap()
    {
        CaoThapManager.instance.btnCaoActive.gameObject.SetActive(false);
        CaoThapManager.instance.btnThapActive.gameObject.SetActive(false);
        Managers.Instance.ClientSendNoEvent("mini_cao_thap_start");

        Dictionary<string, object> json = new Dictionary<string, object>();
        json.Add("roomId", roomIDMiniCaoThap);
        Managers.Instance.ClientSendEventToServer("mini_cao_thap_start", json);
    }

    // The guess buttons: 1 for a higher next card (Cao), 0 for a lower one (Thấp).
    public void ChoiceMiniCaoThap(int choice)
    {
        // The chosen value is kept in indexChoice before it is sent, along with the room id, so
        // other code in the class can read the last guess.
        indexChoice = choice;
        Dictionary<string, object> json = new Dictionary<string, object>();
        json.Add("roomId", roomIDMiniCaoThap);
        json.Add("choice", indexChoice);
        Managers.Instance.ClientSendEventToServer("mini_cao_thap_choice", json);
    }

    #endregion
}
