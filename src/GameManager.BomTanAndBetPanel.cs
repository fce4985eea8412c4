/*
 * Drives the result animations of several mini-games and toggles groups of bet-amount buttons, all
 * through fields kept on the shared GameManager. For the three-card game, a method called every
 * frame flips three cards on a timer and then notifies the server. For the reel game,
 * RotateItemsBomTan spins three reels frame by frame and stops them left to right. It then starts
 * displayLineBomTan to highlight winning lines, and RotateBonusBomTan to spin two bonus columns
 * alongside it. The bonus coroutine may in turn start the next spin through BomTanManager. The
 * enableSieuToc flag on BomTanManager halves the frame counts and shortens how long each line is
 * shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SimpleJSON;
using TMPro;

public partial class GameManager : MonoBehaviour
{
    public static int VERSION = 10;

    /// <summary>
    /// Groups three dice values as one value type.
    /// </summary>
    private struct TaiXiuResult
    {
        public int dice1;
        public int dice2;
        public int dice3;
    }

    #region Method for Mini3Cay

    /// <summary>
    /// Relies on being called every frame: while checkCardAnimMini3Cay is set, it adds
    /// Time.deltaTime to timeCheckCardAnimMini3Cay and reveals each card once the elapsed time
    /// passes that card's threshold. Normal timings reveal the cards at 1, 1.5 and 2 seconds and
    /// finish at 2.5. With checkTangToc3Cay they halve to 0.5, 0.75, 1 and 1.25.
    /// </summary>
    public void setResultMini3CayAuto()
    {
        float timeFlip1 = 1f;
        float timeFlip2 = 1.5f;
        float timeFlip3 = 2f;

        float allowForTimeFlipingCard = 2.5f;

        if (checkTangToc3Cay)
        {
            timeFlip1 /= 2;
            timeFlip2 /= 2;
            timeFlip3 /= 2;

            allowForTimeFlipingCard /= 2;
        }
        else
        {
            timeFlip1 = 1f;
            timeFlip2 = 1.5f;
            timeFlip3 = 2f;

            allowForTimeFlipingCard = 2.5f;
        }

        if (checkCardAnimMini3Cay)
        {
            timeCheckCardAnimMini3Cay += Time.deltaTime;

            // A reveal swaps the card image for the sprite in lstCard at the card's index from
            // lstResultIndexCardMini3Cay, and sets the colour to opaque white so the sprite shows
            // untinted. The condition stays true on later frames, so the reveal is applied again
            // each frame until the round ends.
            if (timeCheckCardAnimMini3Cay >= timeFlip1)
            {
                allCardInGameMini3Cay[0].GetComponent<Animator>().Play("default");
                allCardChildMini3Cay[0].GetComponent<Image>().sprite = lstCard[lstResultIndexCardMini3Cay[0]];
                allCardChildMini3Cay[0].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }

            if (timeCheckCardAnimMini3Cay >= timeFlip2)
            {
                allCardInGameMini3Cay[1].GetComponent<Animator>().Play("default");
                allCardChildMini3Cay[1].GetComponent<Image>().sprite = lstCard[lstResultIndexCardMini3Cay[1]];
                allCardChildMini3Cay[1].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }

            if (timeCheckCardAnimMini3Cay >= timeFlip3)
            {
                allCardInGameMini3Cay[2].GetComponent<Animator>().Play("default");
                allCardChildMini3Cay[2].GetComponent<Image>().sprite = lstCard[lstResultIndexCardMini3Cay[2]];
                allCardChildMini3Cay[2].GetComponent<Image>().color = new Color32(255, 255, 255, 255);

                // A zero indexResultMini3Cay shows neither the congratulation nor the payout. Any
                // other value shows both and schedules them to hide 1.5 seconds later.
                if (indexResultMini3Cay != 0)
                {
                    txtCongratulationMini3Cay.gameObject.SetActive(true);

                    displayTextCongratulationMini3Cay(indexResultMini3Cay);

                    txtAddMoneyMini3Cay.gameObject.SetActive(true);

                    txtAddMoneyMini3Cay.text = "+ " + convertNumber(addMoneyMini3Cay);

                    if (checkAutoRotateMini3Cay)
                    {

                    }

                    Invoke("hideTxtCongratulationMini3Cay", 1.5f);
                    Invoke("hideTxtAddMoneyMini3Cay", 1.5f);
                }
            }

            // Clearing the flag and the timer ends this round's animation, so later frames do
            // nothing here. The server is notified only at this point, after all three cards are
            // face up.
            if (timeCheckCardAnimMini3Cay >= allowForTimeFlipingCard)
            {
                checkCardAnimMini3Cay = false;

                timeCheckCardAnimMini3Cay = 0;

                eventToServerMini3Cay();
            }
        }

    }

    #endregion


    #region Poker

    /// <summary>
    /// Rebuilds the list of known cards. After xoaLichSuCaoThap runs, it adds one prefab per entry
    /// of baiDaBiet, walking from the last entry to the first, so the last entry becomes the first
    /// child. A null or empty baiDaBiet adds nothing.
    /// </summary>
    public void displayScrollViewCardKnow()
    {
        xoaLichSuCaoThap();
        if (baiDaBiet != null && baiDaBiet.Count > 0)
        {
            for (int i = baiDaBiet.Count - 1; i >= 0; i--)
            {
                GameObject card = Instantiate(prefabCardKnow);
                card.transform.SetParent(scrollViewCardKnow.transform);
                // SetParent keeps the world transform by default, which can change the local scale
                // under a scaled parent; resetting it to one undoes that.
                card.transform.localScale = Vector3.one;
                card.GetComponent<Image>().sprite = lstCard[baiDaBiet[i].AsInt];
            }
        }
    }
    #endregion


    #region Method for TaiXiu

    /// <summary>
    /// Lights the first countAt of the three indicators, left to right, by toggling each one's
    /// first child. For example, countAt 2 shows the first two and hides the third. Values outside
    /// 0 to 3 leave all three unchanged.
    /// </summary>
    public void displayAt()
    {
        switch (countAt)
        {
            case 0:
                BaAt[0].transform.GetChild(0).gameObject.SetActive(false);
                BaAt[1].transform.GetChild(0).gameObject.SetActive(false);
                BaAt[2].transform.GetChild(0).gameObject.SetActive(false);
                break;
            case 1:
                BaAt[0].transform.GetChild(0).gameObject.SetActive(true);
                BaAt[1].transform.GetChild(0).gameObject.SetActive(false);
                BaAt[2].transform.GetChild(0).gameObject.SetActive(false);
                break;
            case 2:
                BaAt[0].transform.GetChild(0).gameObject.SetActive(true);
                BaAt[1].transform.GetChild(0).gameObject.SetActive(true);
                BaAt[2].transform.GetChild(0).gameObject.SetActive(false);
                break;
            case 3:
                BaAt[0].transform.GetChild(0).gameObject.SetActive(true);
                BaAt[1].transform.GetChild(0).gameObject.SetActive(true);
                BaAt[2].transform.GetChild(0).gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    #endregion

    #region Method for BomTan

    /// <summary>
    /// Spins the two bonus columns for a fixed number of frames, one step per frame. The countdown
    /// is half the argument with enableSieuToc and 50 otherwise; called with 50, that gives 25 or
    /// 50 frames.
    /// </summary>
    public IEnumerator RotateBonusBomTan(float countdown = 50)
    {
        // Hiding the result images and showing the scroll views makes each run start from the
        // spinning state.
        for (int i = 0; i < bonusElement.Count; i++)
        {
            bonusElement[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < _scrollRectBonus.Length; i++)
        {
            _scrollRectBonus[i].gameObject.SetActive(true);
        }
        if (BomTanManager.instance.enableSieuToc == true)
        {
            currCountdownValueBonus = countdown / 2;
        }
        else
        {
            currCountdownValueBonus = 50;
        }

        while (currCountdownValueBonus > 0)
        {
            // While a column's stop flag is 0, its scroll view moves down by 1.1 times the frame
            // time and wraps to the top at 0, so one pass takes about 0.9 seconds. Once the flag
            // is 1, the scroll view is hidden and the result sprite from sprBonus is shown in its
            // place.
            if (indexScrollRectBonus[0] == 0)
            {

                if (_scrollRectBonus[0].verticalNormalizedPosition > 0.0f)
                {
                    _scrollRectBonus[0].verticalNormalizedPosition -= Time.deltaTime * (1.1f);

                }
                else
                {
                    _scrollRectBonus[0].verticalNormalizedPosition = 1.0f;
                }
            }
            else
            {
                if (_scrollRectBonus[0].gameObject.activeSelf)
                {
                    _scrollRectBonus[0].gameObject.SetActive(false);
                }

                bonusElement[0].SetActive(true);
                bonusElement[0].GetComponent<Image>().sprite = sprBonus[indexResultMiniBomTanBonus[0]];
                // A non-zero second win amount is shown on its own text and hides the first
                // amount's text.
                if (moneyWinBomTan[1] != 0)
                {
                    txtMoneyWinBomTan[1].SetActive(true);
                    if (txtMoneyWinBomTan[0].activeInHierarchy)
                    {
                        txtMoneyWinBomTan[0].SetActive(false);
                    }
                    txtMoneyWinBomTan[1].GetComponent<TextMeshProUGUI>().SetText(convertNumber(moneyWinBomTan[1]));
                }
            }
            if (indexScrollRectBonus[1] == 0)
            {

                if (_scrollRectBonus[1].verticalNormalizedPosition > 0.0f)
                {
                    _scrollRectBonus[1].verticalNormalizedPosition -= Time.deltaTime * (1.1f);

                }
                else
                {
                    _scrollRectBonus[1].verticalNormalizedPosition = 1.0f;
                }
            }
            else
            {
                if (_scrollRectBonus[1].gameObject.activeSelf)
                {
                    _scrollRectBonus[1].gameObject.SetActive(false);
                }
                bonusElement[1].SetActive(true);
                bonusElement[1].GetComponent<Image>().sprite = sprBonus[indexResultMiniBomTanBonus[1]];
                // The third amount likewise hides both earlier texts, so only the latest non-zero
                // amount stays visible.
                if (moneyWinBomTan[2] != 0)
                {
                    txtMoneyWinBomTan[2].SetActive(true);
                    if (txtMoneyWinBomTan[1].activeInHierarchy || txtMoneyWinBomTan[0].activeInHierarchy)
                    {
                        txtMoneyWinBomTan[1].SetActive(false);
                        txtMoneyWinBomTan[0].SetActive(false);
                    }
                    txtMoneyWinBomTan[2].GetComponent<TextMeshProUGUI>().SetText(convertNumber(moneyWinBomTan[2]));
                }
            }

            // The countdown drops by one per frame, not per second, so the real length of the spin
            // depends on the frame rate.
            yield return new WaitForEndOfFrame();
            currCountdownValueBonus--;
            // Column 0 stops when the countdown reaches 30 and column 1 when it reaches 15, i.e.
            // after 20 and 35 of 50 frames. With enableSieuToc the thresholds become 15 and 7 by
            // integer halving, i.e. after 10 and 18 of 25 frames.
            int time1 = 15;
            int time2 = 30;

            if (BomTanManager.instance.enableSieuToc == true)
            {
                time1 /= 2;
                time2 /= 2;
            }
            else
            {
                time1 = 15;
                time2 = 30;
            }
            if (currCountdownValueBonus <= time1)
            {
                indexScrollRectBonus[1] = 1;
            }
            if (currCountdownValueBonus <= time2)
            {
                indexScrollRectBonus[0] = 1;
            }
        }

        // After the spin, the balance is refreshed. If the panel is showing and enableTuQuay is
        // set, the next spin is started through BomTanManager.
        instance.updateMoney();
        if (BomTanManager.instance.isShowing == true && BomTanManager.instance.enableTuQuay == true)
        {
            BomTanManager.instance._BatDauQuay();
        }
       
        // Resetting both stop flags lets the next run start with both columns spinning.
        indexScrollRectBonus[0] = 0;
        indexScrollRectBonus[1] = 0;
        
        if (BomTanManager.instance.enableTuQuay == true)
        {
            StartCoroutine(AutoRotateBomTan());
        }
    }
    public IEnumerator AutoRotateBomTan()
    {
        yield return new WaitForSeconds(1f);
    }
    /// <summary>
    /// Spins the three main reels frame by frame, stopping them left to right. It then shows the
    /// main win and hands off to the line display and the bonus spin. The countdown is half the
    /// argument with enableSieuToc and 100 otherwise.
    /// </summary>
    public IEnumerator RotateItemsBomTan(float countdownValue = 100)
    {
        if (!_checktimer)
        {
            _timer += Time.deltaTime;
        }
        for (int i = 0; i < _scrollRectItems.Length; i++)
        {
            if (_scrollRectItems[i].gameObject != null)
            {
                _scrollRectItems[i].gameObject.SetActive(true);
            }
        }
        if (BomTanManager.instance.enableSieuToc == true)
        {
            currCountdownValueItems = countdownValue / 2;
        }
        else
        {
            currCountdownValueItems = 100;
        }
        while (currCountdownValueItems > 0)
        {
            if (indexScrollRectItems[0] == 0)// truc y dang ket qua 0
            {
              
                if (_scrollRectItems[0].verticalNormalizedPosition > 0.0f)
                {
                    _scrollRectItems[0].verticalNormalizedPosition -= Time.deltaTime * (1.1f);//so 1.1 la toc  do quay
                }
                else
                {
                    _scrollRectItems[0].verticalNormalizedPosition = 1.0f;
                }

            }
            else
            {
                // When reel 0 stops, its scroll view is hidden and that column's static cells 0, 3
                // and 6 are shown. Reel 1 reveals cells 1, 4 and 7, and reel 2 reveals 2, 5 and 8,
                // so a cell's index modulo 3 is its column.
                if (_scrollRectItems[0].gameObject.activeSelf)
                {
                    _scrollRectItems[0].gameObject.SetActive(false);
                }
                for (int i = 0; i <= 6; i += 3)//Bien mang truc y ket qua 1
                {
                    if (diamondElement[i] != null)
                    {
                        diamondElement[i].SetActive(true);
                    }
                }
            }
            if (indexScrollRectItems[1] == 0)
            {

                if (_scrollRectItems[1].verticalNormalizedPosition > 0.0f)
                {
                    _scrollRectItems[1].verticalNormalizedPosition -= Time.deltaTime * (1.1f);

                }
                else
                {
                    _scrollRectItems[1].verticalNormalizedPosition = 1.0f;
                }
            }
            else
            {
                if (_scrollRectItems[1].gameObject.activeSelf)
                {
                    _scrollRectItems[1].gameObject.SetActive(false);
                }
                for (int i = 1; i <= 7; i += 3)
                {
                    if (diamondElement[i] != null)
                    {
                        diamondElement[i].SetActive(true);
                    }
                }
            }
            if (indexScrollRectItems[2] == 0)
            {

                if (_scrollRectItems[2].verticalNormalizedPosition > 0.0f)
                {
                    _scrollRectItems[2].verticalNormalizedPosition -= Time.deltaTime * (1.1f);

                }
                else
                {
                    _scrollRectItems[2].verticalNormalizedPosition = 1.0f;
                }
            }
            else
            {
                if (_scrollRectItems[2].gameObject.activeSelf)
                {
                    _scrollRectItems[2].gameObject.SetActive(false);
                }
                for (int i = 2; i <= 8; i += 3)
                {
                    if (diamondElement[i] != null)
                    {
                        diamondElement[i].SetActive(true);
                    }
                }
            }
            yield return new WaitForEndOfFrame();
            currCountdownValueItems--;
            // Reel 0 stops when the countdown reaches 50, reel 1 at 25 and reel 2 at 5, i.e. after
            // 50, 75 and 95 of 100 frames. With enableSieuToc the thresholds become 25, 12 and 2,
            // i.e. after 25, 38 and 48 of 50 frames.
            int time1 = 5;
            int time2 = 25;
            int time3 = 50;
            if (BomTanManager.instance.enableSieuToc == true)
            {
                time1 /= 2;
                time2 /= 2;
                time3 /= 2;
            }
            else
            {
                time1 = 5;
                time2 = 25;
                time3 = 50;
            }
           
            _checktimer = true;
            if (currCountdownValueItems <= time1)
            {
                indexScrollRectItems[2] = 1;
            }
            if (currCountdownValueItems <= time2)
            {
                indexScrollRectItems[1] = 1;
            }
            if (currCountdownValueItems <= time3)
            {
                indexScrollRectItems[0] = 1;
            }
        }
        // The main win amount is shown only when it is non-zero; the bonus spin hides it if a
        // bonus amount appears.
        if (moneyWinBomTan[0] != 0 && txtMoneyWinBomTan[0] != null)
        {
            txtMoneyWinBomTan[0].SetActive(true);
            txtMoneyWinBomTan[0].GetComponent<TextMeshProUGUI>().SetText(convertNumber(moneyWinBomTan[0]));
        }
        Debug.Log("Xong !!!");

        instance.updateMoney();
        // isPlaying is cleared before the two follow-up coroutines start. They run side by side,
        // so lines are highlighted while the bonus columns spin.
        BomTanManager.instance.isPlaying = false;
        StartCoroutine(displayLineBomTan());
        StartCoroutine(RotateBonusBomTan(50f));
        // Resetting the stop flags lets the next spin start with all three reels moving.
        indexScrollRectItems[0] = 0;
        indexScrollRectItems[1] = 0;
        indexScrollRectItems[2] = 0;
    }
    /// <summary>
    /// Deactivates the given object half a second after the coroutine starts.
    /// </summary>
    public IEnumerator hideAGameObject(GameObject t)
    {
        yield return new WaitForSeconds(0.5f);
        t.SetActive(false);
    }

    /// <summary>
    /// Highlights each winning line in indexResultWinLines in turn. Its line image and three cells
    /// animate for one second, or 0.75 seconds with enableSieuToc, and are then cleared before the
    /// next line. The loop breaks on the last line, so that line stays highlighted. An empty list
    /// does nothing.
    /// </summary>
    public IEnumerator displayLineBomTan()
    {
        float time1 = 1f;
        if (BomTanManager.instance.enableSieuToc)
        {
            time1 = time1 / 4 * 3;
        }

        if (indexResultWinLines.Count != 0)
        {
            for (int i = 0; i < indexResultWinLines.Count; i++)
            {
                lstSprResutWinlLine[indexResultWinLines[i]].SetActive(true);
                displayAnimBomTan(indexResultWinLines[i]);
                yield return new WaitForSeconds(time1);
                if (i < indexResultWinLines.Count - 1)
                {
                    if(lstSprResutWinlLine[indexResultWinLines[i]] != null)
                    {
                        lstSprResutWinlLine[indexResultWinLines[i]].SetActive(false);
                        NodisplayAnimBomTan(indexResultWinLines[i]);
                    }
                    
                }
                else
                {
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Sets the isScale animator flag on three cells of diamondElement; StopAnim clears the same
    /// flag.
    /// </summary>
    public void PlayAnim(int i0, int i1, int i2)
    {
        diamondElement[i0].GetComponent<Animator>().SetBool("isScale", true);
        diamondElement[i1].GetComponent<Animator>().SetBool("isScale", true);
        diamondElement[i2].GetComponent<Animator>().SetBool("isScale", true);
    }

    public void StopAnim(int i0, int i1, int i2)
    {
        diamondElement[i0].GetComponent<Animator>().SetBool("isScale", false);
        diamondElement[i1].GetComponent<Animator>().SetBool("isScale", false);
        diamondElement[i2].GetComponent<Animator>().SetBool("isScale", false);
    }

    /// <summary>
    /// Maps a line id from 0 to 26 to one cell per column. Writing id as 9a + 3b + c picks cells
    /// 3a, 3b + 1 and 3c + 2, which covers all 27 row combinations. For example, id 14 (a 1, b 1, c
    /// 2) gives cells 3, 4 and 8. Other ids do nothing.
    /// </summary>
    public void NodisplayAnimBomTan(int id)
    {
        switch (id)
        {
            case 0: StopAnim(0, 1, 2); break;
            case 1: StopAnim(0, 1, 5); break;
            case 2: StopAnim(0, 1, 8); break;
            case 3: StopAnim(0, 4, 2); break;
            case 4: StopAnim(0, 4, 5); break;
            case 5: StopAnim(0, 4, 8); break;
            case 6: StopAnim(0, 7, 2); break;
            case 7: StopAnim(0, 7, 5); break;
            case 8: StopAnim(0, 7, 8); break;
            case 9: StopAnim(3, 1, 2); break;
            case 10: StopAnim(3, 1, 5); break;
            case 11: StopAnim(3, 1, 8); break;
            case 12: StopAnim(3, 4, 2); break;
            case 13: StopAnim(3, 4, 5); break;
            case 14: StopAnim(3, 4, 8); break;
            case 15: StopAnim(3, 7, 2); break;
            case 16: StopAnim(3, 7, 5); break;
            case 17: StopAnim(3, 7, 8); break;
            case 18: StopAnim(6, 1, 2); break;
            case 19: StopAnim(6, 1, 5); break;
            case 20: StopAnim(6, 1, 8); break;
            case 21: StopAnim(6, 4, 2); break;
            case 22: StopAnim(6, 4, 5); break;
            case 23: StopAnim(6, 4, 8); break;
            case 24: StopAnim(6, 7, 2); break;
            case 25: StopAnim(6, 7, 5); break;
            case 26: StopAnim(6, 7, 8); break;
        }
    }

    /// <summary>
    /// Uses the same id-to-cells mapping as NodisplayAnimBomTan, but starts the animation instead
    /// of stopping it.
    /// </summary>
    public void displayAnimBomTan(int id)
    {
        switch (id)
        {
            case 0: PlayAnim(0, 1, 2); break;
            case 1: PlayAnim(0, 1, 5); break;
            case 2: PlayAnim(0, 1, 8); break;
            case 3: PlayAnim(0, 4, 2); break;
            case 4: PlayAnim(0, 4, 5); break;
            case 5: PlayAnim(0, 4, 8); break;
            case 6: PlayAnim(0, 7, 2); break;
            case 7: PlayAnim(0, 7, 5); break;
            case 8: PlayAnim(0, 7, 8); break;
            case 9: PlayAnim(3, 1, 2); break;
            case 10: PlayAnim(3, 1, 5); break;
            case 11: PlayAnim(3, 1, 8); break;
            case 12: PlayAnim(3, 4, 2); break;
            case 13: PlayAnim(3, 4, 5); break;
            case 14: PlayAnim(3, 4, 8); break;
            case 15: PlayAnim(3, 7, 2); break;
            case 16: PlayAnim(3, 7, 5); break;
            case 17: PlayAnim(3, 7, 8); break;
            case 18: PlayAnim(6, 1, 2); break;
            case 19: PlayAnim(6, 1, 5); break;
            case 20: PlayAnim(6, 1, 8); break;
            case 21: PlayAnim(6, 4, 2); break;
            case 22: PlayAnim(6, 4, 5); break;
            case 23: PlayAnim(6, 4, 8); break;
            case 24: PlayAnim(6, 7, 2); break;
            case 25: PlayAnim(6, 7, 5); break;
            case 26: PlayAnim(6, 7, 8); break;
        }
    }

    #endregion

    #region Panel Set Money

    /// <summary>
    /// Shows the general and large-amount buttons and hides the small-amount ones. Null entries in
    /// any of the arrays are skipped.
    /// </summary>
    public void displayBigNumber()
    {
        for (int i = 0; i < btnGeneral.Length; i++)
        {
            if (btnGeneral[i] != null)
            {
                btnGeneral[i].SetActive(true);
            }
        }
        for (int i = 0; i < btnSmallNumber.Length; i++)
        {
            if (btnSmallNumber[i] != null)
            {
                btnSmallNumber[i].SetActive(false);
            }
        }
        for (int i = 0; i < btnBigNumber.Length; i++)
        {
            if (btnBigNumber[i] != null)
            {
                btnBigNumber[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Swaps to the small-amount buttons but leaves the general buttons as they are, so those stay
    /// visible only if something such as displayBigNumber showed them.
    /// </summary>
    public void displaySmallNumber()
    {
        for (int i = 0; i < btnSmallNumber.Length; i++)
        {
            if (btnSmallNumber[i] != null)
            {
                btnSmallNumber[i].SetActive(true);
            }
        }
        for (int i = 0; i < btnBigNumber.Length; i++)
        {
            if (btnBigNumber[i] != null)
            {
                btnBigNumber[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides every button in all three groups, skipping null entries.
    /// </summary>
    public void hideAllbtnNumber()
    {
        for (int i = 0; i < btnGeneral.Length; i++)
        {
            if (btnGeneral[i] != null)
            {
                btnGeneral[i].SetActive(false);
            }
        }
        for (int i = 0; i < btnBigNumber.Length; i++)
        {
            if (btnBigNumber[i] != null)
            {
                btnBigNumber[i].SetActive(false);
            }
        }
        for (int i = 0; i < btnSmallNumber.Length; i++)
        {
            if (btnSmallNumber[i] != null)
            {
                btnSmallNumber[i].SetActive(false);
            }
        }
    }

    #endregion
}
