/*
 * Drives GameManager frame by frame and holds the formatting and display helpers its mini games
 * share. Update refreshes input placeholders, arrow animations, spinning decorations and jackpot
 * texts. It then steps the timed reveal sequences for the cao thap card, mini poker and mini 3
 * cay. Each sequence runs only while its boolean flag is true: a timer field counts up with
 * Time.deltaTime, cards reveal at fixed thresholds, and the flag and timer are cleared at the end.
 * checkState switches the tai xiu screen between states 0, 1 and 2 and sets the speed that Update
 * later uses to turn its circle. The bet and room methods only change fields, which the next spin
 * request reads.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using System;
using Random = System.Random;
using System.Security.Policy;

public partial class GameManager : MonoBehaviour {

    // Update is called once per frame
    void Update () {
        // The placeholder is blanked while the field has focus and restored when it loses it;
        // because this runs every frame, the text follows focus without any event handlers.
        if (inputChat.isFocused)
        {
            inputChat.GetComponent<InputField>().placeholder.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            inputChat.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "Enter Chat ...";
        }

        // Returning here skips the rest of Update for this frame, so while LogIn.instance is null
        // the arrows, rotations, jackpot texts and all three reveal sequences stand still.
        if (LogIn.instance == null)
        {
            return;
        }

        if (LogIn.instance.txtTenDN.isFocused)
        {
            LogIn.instance.txtTenDN.GetComponent<InputField>().placeholder.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            LogIn.instance.txtTenDN.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "Tên đăng nhập";
        }
        if (LogIn.instance.txtMatKhau.isFocused)
        {
            LogIn.instance.txtMatKhau.GetComponent<InputField>().placeholder.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            LogIn.instance.txtMatKhau.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "Mật khẩu";
        }

        if (LogIn.instance.txtTenDN_DK.isFocused)
        {
            LogIn.instance.txtTenDN_DK.GetComponent<InputField>().placeholder.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            LogIn.instance.txtTenDN_DK.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "Tên đăng nhập";
        }
        if (LogIn.instance.txtMatKhau_DK.isFocused)
        {
            LogIn.instance.txtMatKhau_DK.GetComponent<InputField>().placeholder.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            LogIn.instance.txtMatKhau_DK.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "Mật khẩu";
        }
        if (LogIn.instance.txtNhapLaiMK_DK.isFocused)
        {
            LogIn.instance.txtNhapLaiMK_DK.GetComponent<InputField>().placeholder.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            LogIn.instance.txtNhapLaiMK_DK.GetComponent<InputField>().placeholder.GetComponent<Text>().text = " Nhập lại mật khẩu";
        }
        if (LogIn.instance.txtMatKhau.isFocused)
        {
            LogIn.instance.txtMatKhau.GetComponent<InputField>().placeholder.GetComponent<Text>().text = string.Empty;
        }
        else
        {
            LogIn.instance.txtMatKhau.GetComponent<InputField>().placeholder.GetComponent<Text>().text = "Mật khẩu";
        }
        
        // Index 0 of allGamePlay controls the mini poker arrow and index 1 the 3 cay arrow; an
        // inactive game plays the "default" state instead.
        if (allGamePlay[0].activeSelf)
        {
            instance.imageArrowMiniPoker.GetComponent<Animator>().Play("Arrow-Animator");
        }
        else {
            instance.imageArrowMiniPoker.GetComponent<Animator>().Play("default");
        }

        if (allGamePlay[1].activeSelf)
        {
            instance.imageArrow3Cay.GetComponent<Animator>().Play("Arrow-Animator");
        }
        else
        {
            instance.imageArrow3Cay.GetComponent<Animator>().Play("default");
        }

        // Transform.Rotate takes degrees, so each object turns multiplier × rotationsPerMinute ×
        // deltaTime degrees per frame, which is multiplier × rotationsPerMinute degrees per
        // second; with rotationsPerMinute 6 and deltaTime 0.02 that is 0.12, 1.2 and 4.8 degrees
        // per frame for the 1, 10 and 40 multipliers.
        float rotationsPerSecondSpeed1InSecond = 1 * rotationsPerMinute * Time.deltaTime;
        float rotationsPerSecondSpeed2InSecond = 10 * rotationsPerMinute * Time.deltaTime;
        imgLightOne.transform.Rotate(0, 0, rotationsPerSecondSpeed1InSecond);
        imgLightTwo.transform.Rotate(0, 0, rotationsPerSecondSpeed1InSecond);
        // A negative angle turns the object the opposite way from the two lights above.
        lightBtnTopHu.transform.Rotate(0, 0, -rotationsPerSecondSpeed2InSecond);
        // valueCricleTaiXiu already includes the deltaTime of the checkState call that set it, so
        // this turn is a fixed amount per frame until the next state change; for example,
        // checkState(1) at deltaTime 0.02 gives 5 × 100 × 0.02 = 10, and the circle then turns 30
        // degrees each frame.
        cricleTaiXiu.transform.Rotate(0, 0, -valueCricleTaiXiu*3);
        float rotationsPerSecondSpeed10InSecond = 40 * rotationsPerMinute * Time.deltaTime;
        imageLoadingNew.transform.Rotate(0, 0, -rotationsPerSecondSpeed10InSecond);
        // The 10× rate times 5 gives this wheel a 50× rate.
        imgAniSpinWheel.transform.Rotate(0, 0, -rotationsPerSecondSpeed2InSecond*5);
        imageLoadingData.transform.Rotate(0, 0, -rotationsPerSecondSpeed10InSecond);

        // Each jackpot label is checked for null separately, so a screen without one of them still
        // updates the others.
        if (txtQuyThuongCaoThap != null)
        {
            txtQuyThuongCaoThap.SetText(_toPrettyString(moneyCaoThap));
        }
        if (txtMoneyMini3Cay != null)
        {
            txtMoneyMini3Cay.SetText(_toPrettyString(huMoneyBaCay));
        }
        if (txtQuyThuong != null)
        {
            txtQuyThuong.SetText(_toPrettyString(huMoneyMiniPoker));
        }
        
        
        displayCharacter();
        // When a DragHandeler exists, the tai xiu result animation runs only while it reports the
        // result as shown; without one, it runs every frame.
        if (DragHandeler.instance != null)
        {
            if (DragHandeler.instance._IsShowKetQua())
            {
                animImageTaiXiu();
            }
        }
        else
        {
            animImageTaiXiu();
        }
        // Cao thap reveal: from 1 s the face-down card is swapped for
        // lstCard[indexCardMiniCaoThap] and the bank and choice amounts are refreshed. This block
        // repeats on each frame until 1.6 s, when the result is applied and the timer reset.
        if (checkCardAnimMiniCaoThap)
        {
            timeCheckCardAnimMiniCaoThap += Time.deltaTime;
            if (timeCheckCardAnimMiniCaoThap >= 1f)
            {
                imgCardDown.GetComponent<Animator>().Play("default");
                imgCardDown.SetActive(false);
                displayScrollViewCardKnow();
                
                imgCardUp.SetActive(true);
                imgCardUp.GetComponent<Image>().sprite = lstCard[indexCardMiniCaoThap];
                if (txtMoneyBank != null)
                {
                    txtMoneyBank.text = _toPrettyString(depositsCaoThap);
                }
                if (txtMoneyCao != null)
                {
                    txtMoneyCao.text = _toPrettyString(moneyCao);
                }
                if (txtMoneyThap != null)
                {
                    txtMoneyThap.text = _toPrettyString(moneyThap);
                }
            }
            if (timeCheckCardAnimMiniCaoThap >= 1.6f)
            {
                // Result 0 or 1 ends the round: the amounts are zeroed, the new-turn button
                // appears, and delayTemp restores the table 3 s later. Result 1 also shows txtNoHu
                // for 1 s. Result 2 or 3 continues the round with a fresh 60 s countdown and both
                // choice buttons enabled. Any other value only resets the timer and calls
                // displayAt.
                if (indexResultMiniCaoThap == 0 || indexResultMiniCaoThap == 1)
                {
                    if (txtMoneyBank != null)
                    {
                        txtMoneyBank.text = "0";
                    }
                    if (txtMoneyCao != null)
                    {
                        txtMoneyCao.text = "0";
                    }
                    if (txtMoneyThap != null)
                    {
                        txtMoneyThap.text = "0";
                    }
                    CaoThapManager.instance.btnLuotMoiActivte.gameObject.SetActive(true);
                    if (indexResultMiniCaoThap == 1)
                    {
                        txtNoHu.gameObject.SetActive(true);
                        // Invoke finds methods by their string name, so renaming hideTxtNoHu or
                        // delayTemp breaks these calls without any compile error.
                        Invoke("hideTxtNoHu", 1f);
                    }
                    Invoke("delayTemp",3f);
                    imgCardDown.GetComponent<Animator>().Play("default");
                    // Setting -1 marks the result as used, so neither branch matches again until a
                    // new result is stored.
                    indexResultMiniCaoThap = -1;
                    checkTimeCountDownCaoThap = false;
                }else if(indexResultMiniCaoThap == 2 || indexResultMiniCaoThap == 3){
                    checkTimeCountDownCaoThap = true;
                    timeCountDownCaoThap = 60;
                    CaoThapManager.instance.btnCaoActive.gameObject.SetActive(true);
                    CaoThapManager.instance.btnThapActive.gameObject.SetActive(true);
                }
                timeCheckCardAnimMiniCaoThap = 0;
                checkCardAnimMiniCaoThap = false;
                displayAt();
            }
        }
        // The countdown is decremented only while it is at least 0. Once it goes negative, time
        // keeps its default zero value and the label shows "00:00". For example, 59.3 s gives
        // Minutes 0 and Seconds 59, which shows as "00:59", and a fresh 60 shows "01:00".
        if (checkTimeCountDownCaoThap)
        {
            if(txtTimeCountDownCaoThap != null){
                txtTimeCountDownCaoThap.gameObject.SetActive(true);
                TimeSpan time = new TimeSpan();
                if (timeCountDownCaoThap >= 0)
                {
                    timeCountDownCaoThap -= Time.deltaTime;
                    time = TimeSpan.FromSeconds(timeCountDownCaoThap);
                }
                txtTimeCountDownCaoThap.text = string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
            }
        }
        else {
            // While no countdown is running, the value is reset to 60 on every frame, so the next
            // countdown always starts from a full minute.
            timeCountDownCaoThap = 60;
            txtTimeCountDownCaoThap.gameObject.SetActive(false);
        }
        // For each game, exactly one of the auto and manual variants runs per frame. Both use the
        // same flag and timer, so toggling auto mode in the middle of a spin continues the same
        // reveal; it only changes whether the next spin is requested at the end.
        if (checkAutoRotateMini3Cay)
        {
            setResultMini3CayAuto();
        }
        else
        {
            setResultMini3Cay();
        }
        if (checkAutoRotateMiniPoker)
        {
            setResultMiniPokerAuto();
        }
        else
        {
            setResultMiniPoker();
        }
    }

    

    /// <summary>
    /// When indexState is 2, the animator bools follow isTai and isXiu, and the winning side's
    /// light is switched on and turned at the 50× rate; in any other state both bools are cleared.
    /// checkState switches the lights off again when it leaves state 2.
    /// </summary>
    public void animImageTaiXiu()
    {
        float rotationsPerSecondSpeed1InSecond = 50 * rotationsPerMinute * Time.deltaTime;
        if (indexState == 2)
        {
            if (TAI != null)
            {
                TAI.GetComponent<Animator>().SetBool("tai", isTai);
                if (isTai)
                {
                    lightTai.SetActive(true);
                    lightTai.transform.Rotate(0, 0, rotationsPerSecondSpeed1InSecond);
                }
            }
            if (XIU != null)
            {
                XIU.GetComponent<Animator>().SetBool("xiu", isXiu);
                if (isXiu)
                {
                    lightXiu.SetActive(true);
                    lightXiu.transform.Rotate(0, 0, rotationsPerSecondSpeed1InSecond);
                }
            }
        }
        else
        {
            TAI.GetComponent<Animator>().SetBool("tai", false);
            XIU.GetComponent<Animator>().SetBool("xiu", false);
        }
    }
    /// <summary>
    /// Runs 3 s after a cao thap round ends and puts the table back to a face-down card with the
    /// play and choice buttons visible. indexChoice is set to -1 and also saved to PlayerPrefs, so
    /// the cleared choice is stored beyond this session.
    /// </summary>
    public void delayTemp() {
        btnPlayCaoThap.SetActive(true);
        imgCardUp.SetActive(false);
        imgCardDown.SetActive(true);
        CaoThapManager.instance.btnCaoActive.gameObject.SetActive(true);
        CaoThapManager.instance.btnThapActive.gameObject.SetActive(true);
        indexChoice = -1;
        PlayerPrefs.SetInt("indexChoice", indexChoice);
    }
    /// <summary>
    /// Resets the cards and the play button like delayTemp, but leaves the choice buttons and
    /// indexChoice unchanged.
    /// </summary>
    public void displayNewTurnMiniCaoThap()
    {
        imgCardUp.SetActive(false);
        imgCardDown.SetActive(true);
        imgCardDown.GetComponent<Animator>().Play("default");
        btnPlayCaoThap.SetActive(true);
    }
    void CountDownTimeNextTurn()
    {
    }

    /// <summary>
    /// Called from checkState when entering state 2, so the bowl is hidden once the result is
    /// shown.
    /// </summary>
    void GetResult()
    {

        bowl.SetActive(false);
    }

    /// <summary>
    /// The "#,0" pattern adds no leading zero, so 5 becomes "5" and -5 becomes "-5". The group
    /// separator follows the current culture, for example 1234567 becomes "1,234,567".
    /// </summary>
    public string _toPrettyString(long number)
    {
        string temp = string.Empty;
        if (number != 0)
        {
            temp = string.Format("{0:#,0}", number);
        }
        else
        {
            temp = "0";
        }
        return temp.Trim();
    }
    /// <summary>
    /// Only commas are removed before int.Parse, so "1,234,567" gives 1234567. Any other character,
    /// including a different group separator, makes int.Parse throw FormatException, and values
    /// beyond the int range throw OverflowException.
    /// </summary>
    public int convertPrice(string money)
    {
        return int.Parse(money.Replace(",", string.Empty));
    }
    /// <summary>
    /// Uses three ranges. From 0 to 999 the number is shown as it is. From 1000 to 9999 it is shown
    /// as the thousands digit, a comma and the last three digits, so 4567 becomes "4" + "," +
    /// "567". Everything else is divided by 1000 with truncation and suffixed with K, so 12345
    /// becomes "12K" and 1234567 becomes "1,234K". Negative numbers also take the last branch:
    /// -5000 becomes "-5K" and -500 becomes "0K".
    /// </summary>
    public string convertNumber(long number)
    {
        string temp = string.Empty;
        long thousands = 0;
        if (number < 1000 && number >= 0)
        {
            temp = number.ToString();
        }
        else if (number < 10000 && number >= 1000)
        {
            string tempString = string.Empty;
            tempString = number.ToString();
            temp = ((long)(number / 1000f)).ToString() + "," + tempString.Substring(1, tempString.Length - 1);
        }
        else
        {
            thousands = number / 1000;
            temp = _toPrettyString(thousands) + "K";
        }
        return temp.Trim();

    }
    /// <summary>
    /// States: 0 resets the tai xiu table, 1 locks betting and turns the timers red, 2 shows the
    /// result. The circle speed stored here uses this call's deltaTime: 100 × deltaTime in states 0
    /// and 2 and 500 × deltaTime in state 1.
    /// </summary>
    public void checkState(int _state)
    {
        stateTaiXiu = _state;
        if (stateTaiXiu != 2)
        {
            lightTai.SetActive(false);
            lightXiu.SetActive(false);
        }
        if (_state == 0)
        {
            valueCricleTaiXiu = 1 * (100 * Time.deltaTime);
            if (DragHandeler.instance != null)
            {
                DragHandeler.instance._HideBat();
            }

            // oldState becomes 1 only when state 2 completes, so the deposits are cleared once per
            // round, on the first state 0 after a result; later state 0 calls skip this.
            if (oldState == 1)
            {
                txtDepositsTai.text = "0";
                txtDepositsXiu.text = "0";
                currentDepositsTai = 0;
                currentDepositsXiu = 0;
                oldState = 0;
            }
            // The visual reset depends on bowl existing, but the deposit clearing above runs
            // either way.
            if (bowl != null)
            {
                bowl.SetActive(true);
                resultOfDice.SetActive(false);
                isTai = false;
                isXiu = false;
                sumResult.SetActive(false);
                imgMess.SetActive(false);
                nextTurn.SetActive(false);
                txtTime.color = Color.white;
                txtTimeTaiXiu.color = Color.white;
                imgMess.SetActive(false);
                animationDice.SetActive(false);
            }

        }
        else if (_state == 1)
        {
           
            valueCricleTaiXiu = 5 * (100 * Time.deltaTime);
            if (DragHandeler.instance != null)
            {
                DragHandeler.instance._HideBat();
            }
            idSet = -1;
            hideAllbtnNumber();
            imgMess.SetActive(true);
            // Resets the label of every bet button to the same text as the betting phase begins.
            for (int i = 0; i < btnButton.Length; i++)
            {
                btnButton[i].transform.GetChild(0).GetComponent<Text>().text = "Đặt";
                btnButton[i].transform.GetChild(0).GetComponent<Text>().text = "Đặt";
            }
            txtTime.color = Color.red;
            txtTimeTaiXiu.color = Color.red;
        }
        else if (_state == 2)
        {
            valueCricleTaiXiu = 1 * (100 * Time.deltaTime);
            if (DragHandeler.instance != null)
            {
                DragHandeler.instance._ShowBat(false);
                // If 3 s or less remain when the result arrives, the bat is hidden right away
                // instead of waiting to be dragged.
                if (timeLeft <= 3)
                {
                    DragHandeler.instance.autoHideBat();
                }

            }
            idSet = -1;
            // Returning here also skips GetResult and the oldState update, so the next state 0
            // will not clear the deposits.
            if (imgMess == null)
                return;
            imgMess.SetActive(false);
            imgMess.SetActive(false);
            nextTurn.SetActive(true);
            txtTimeNextTurn.text = "00:" + string.Format("{00:00.}", timeLeft);
            
            GetResult();
            oldState = 1;
        }
    }
    /// <summary>
    /// string.Compare uses culture-sensitive rules, so this can differ from ordinal equality; two
    /// nulls compare equal, and a null never equals a non-null string.
    /// </summary>
    public bool Compare(string s1, string s2)
    {
        return string.Compare(s1, s2) == 0;
    }

    /// <summary>
    /// Only direct children are reset to scale 1; deeper descendants keep their own scale.
    /// </summary>
    public void ToBig(GameObject _toBig)
    {
        if (_toBig.transform.childCount == 0)
            return;
        
        for (int i = 0; i < _toBig.transform.childCount;i++)
        {
            _toBig.transform.GetChild(i).localScale = Vector3.one;
        }
    }
    /// <summary>
    /// Destroy takes effect at the end of the frame, so childCount stays the same during the loop
    /// and every direct child gets destroyed; the children remain visible until that frame ends.
    /// </summary>
    public void ToDestroy(GameObject _toDestroy)
    {
        if (_toDestroy.transform.childCount == 0)
            return;
        for (int i = 0; i < _toDestroy.transform.childCount; i++)
        {
            Destroy(_toDestroy.transform.GetChild(i).gameObject);
        }
    }
     /// <summary>
     /// Normal timing reveals the five cards at 1, 1.5, 2, 2.5 and 3 s and ends at 3.5 s. Turbo
     /// divides each value by 3, giving about 0.33 to 1 s with the end at about 1.17 s. The turbo
     /// flag is read on every frame, so switching it on at 1.2 s puts every threshold behind the
     /// timer, and all cards reveal and the spin ends on that same frame.
     /// </summary>
     public void setResultMiniPoker()
    {
        float timeWaitCardOne = 1;
        float timeWaitCardTwo = 1.5f;
        float timeWaitCardThree = 2;
        float timeWaitCardFour = 2.5f;
        float timeWaitCardFive = 3;
        float timeWaitEnd = 3.5f;
        if (checkTangtocPoker)
        {
            timeWaitCardOne = timeWaitCardOne / 3;
            timeWaitCardTwo = timeWaitCardTwo / 3;
            timeWaitCardThree = timeWaitCardThree / 3;
            timeWaitCardFour = timeWaitCardFour / 3;
            timeWaitCardFive = timeWaitCardFive / 3;
            timeWaitEnd = timeWaitEnd / 3;
        }
        else
        {
            timeWaitCardOne = 1;
            timeWaitCardTwo = 1.5f;
            timeWaitCardThree = 2;
            timeWaitCardFour = 2.5f;
            timeWaitCardFive = 3;
            timeWaitEnd = 3.5f;
        }
        // Each threshold block runs on every frame once its time has passed, setting the same
        // sprite and colour again until the end step resets the timer.
        if (checkCardAnimMiniPoker)
        {
            timeCheckCardAnim += Time.deltaTime;
            if (timeCheckCardAnim >= timeWaitCardOne)
            {
                allCardInGameMiniPoker[0].GetComponent<Animator>().Play("default");
                // lstResultIndexCard holds indices into the lstCard sprite list, one per card
                // slot; the white colour makes the revealed face fully opaque.
                allCardChildMiniPoker[0].GetComponent<Image>().sprite = lstCard[lstResultIndexCard[0]];
                allCardChildMiniPoker[0].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (timeCheckCardAnim >= timeWaitCardTwo)
            {
                allCardInGameMiniPoker[1].GetComponent<Animator>().Play("default");
                allCardChildMiniPoker[1].GetComponent<Image>().sprite = lstCard[lstResultIndexCard[1]];
                allCardChildMiniPoker[1].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (timeCheckCardAnim >= timeWaitCardThree)
            {
                allCardInGameMiniPoker[2].GetComponent<Animator>().Play("default");
                allCardChildMiniPoker[2].GetComponent<Image>().sprite = lstCard[lstResultIndexCard[2]];
                allCardChildMiniPoker[2].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (timeCheckCardAnim >= timeWaitCardFour)
            {
                allCardInGameMiniPoker[3].GetComponent<Animator>().Play("default");
                allCardChildMiniPoker[3].GetComponent<Image>().sprite = lstCard[lstResultIndexCard[3]];
                allCardChildMiniPoker[3].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (timeCheckCardAnim >= timeWaitCardFive)
            {
                allCardInGameMiniPoker[4].GetComponent<Animator>().Play("default");
                allCardChildMiniPoker[4].GetComponent<Image>().sprite = lstCard[lstResultIndexCard[4]];
                allCardChildMiniPoker[4].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                // A result of 0 shows no win banner; values 1 to 9 select the banner text in
                // displayTextCongratulationMiniPoker.
                if (indexResultMiniPoker != 0)
                {
                    panelWinMiniPoker.gameObject.SetActive(true);
                    displayTextCongratulationMiniPoker(indexResultMiniPoker);
                    txtAddMoneyMiniPoker.gameObject.SetActive(true);
                    txtAddMoneyMiniPoker.SetText("+" + convertNumber(addMoneyMiniPoker));
                    panelWinMiniPoker.gameObject.GetComponent<Animator>().Play("showMoneyWin");
                    Invoke("hideTxtCongratulationMiniPoker", 1.5f);
                }
                updateMoney();
            }
            // Clearing the flag stops the sequence. In this manual variant, the next spin waits
            // for the player.
            if (timeCheckCardAnim >= timeWaitEnd)
            {
                checkCardAnimMiniPoker = false;
                timeCheckCardAnim = 0;
            }
        }
    }
    /// <summary>
    /// Follows the same schedule as setResultMiniPoker, but when the sequence ends it requests the
    /// next spin itself. This keeps auto mode looping for as long as checkAutoRotateMiniPoker stays
    /// true.
    /// </summary>
    public void setResultMiniPokerAuto()
    {
         float timeWaitCardOne = 1;
        float timeWaitCardTwo = 1.5f;
        float timeWaitCardThree = 2;
        float timeWaitCardFour = 2.5f;
        float timeWaitCardFive = 3;
        float timeWaitEnd = 3.5f;
        if (checkTangtocPoker)
        {
            timeWaitCardOne = timeWaitCardOne / 3;
            timeWaitCardTwo = timeWaitCardTwo / 3;
            timeWaitCardThree = timeWaitCardThree / 3;
            timeWaitCardFour = timeWaitCardFour / 3;
            timeWaitCardFive = timeWaitCardFive / 3;
            timeWaitEnd = timeWaitEnd / 3;
        }
        else
        {
            timeWaitCardOne = 1;
            timeWaitCardTwo = 1.5f;
            timeWaitCardThree = 2;
            timeWaitCardFour = 2.5f;
            timeWaitCardFive = 3;
            timeWaitEnd = 3.5f;
        }
        if (checkCardAnimMiniPoker)
        {
            timeCheckCardAnim += Time.deltaTime;
            if (timeCheckCardAnim >= timeWaitCardOne)
            {
                allCardInGameMiniPoker[0].GetComponent<Animator>().Play("default");
                allCardChildMiniPoker[0].GetComponent<Image>().sprite = lstCard[lstResultIndexCard[0]];
                allCardChildMiniPoker[0].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (timeCheckCardAnim >= timeWaitCardTwo)
            {
                allCardInGameMiniPoker[1].GetComponent<Animator>().Play("default");
                allCardChildMiniPoker[1].GetComponent<Image>().sprite = lstCard[lstResultIndexCard[1]];
                allCardChildMiniPoker[1].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (timeCheckCardAnim >= timeWaitCardThree)
            {
                allCardInGameMiniPoker[2].GetComponent<Animator>().Play("default");
                allCardChildMiniPoker[2].GetComponent<Image>().sprite = lstCard[lstResultIndexCard[2]];
                allCardChildMiniPoker[2].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (timeCheckCardAnim >= timeWaitCardFour)
            {
                allCardInGameMiniPoker[3].GetComponent<Animator>().Play("default");
                allCardChildMiniPoker[3].GetComponent<Image>().sprite = lstCard[lstResultIndexCard[3]];
                allCardChildMiniPoker[3].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (timeCheckCardAnim >= timeWaitCardFive)
            {
                allCardInGameMiniPoker[4].GetComponent<Animator>().Play("default");
                allCardChildMiniPoker[4].GetComponent<Image>().sprite = lstCard[lstResultIndexCard[4]];
                allCardChildMiniPoker[4].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                if (indexResultMiniPoker != 0)
                {
                    panelWinMiniPoker.gameObject.SetActive(true);
                    displayTextCongratulationMiniPoker(indexResultMiniPoker);
                    txtAddMoneyMiniPoker.gameObject.SetActive(true);
                    txtAddMoneyMiniPoker.SetText("+" + convertNumber(addMoneyMiniPoker));
                    panelWinMiniPoker.gameObject.GetComponent<Animator>().Play("showMoneyWin");
                    Invoke("hideTxtCongratulationMiniPoker", 1.5f);
                }
                updateMoney();
            }
            if (timeCheckCardAnim >= timeWaitEnd)
            {
                checkCardAnimMiniPoker = false;
                timeCheckCardAnim = 0;
                eventToServerMiniPoker();
            }
        }
    }
    /// <summary>
    /// Sends the current room id and type, so a bet or room change made during a spin takes effect
    /// from the next request.
    /// </summary>
    public void eventToServerMiniPoker(){
         StartMiniPoker(roomIDMiniPoker, roomTypeMiniPoker);
    }
    public void eventToServerMini3Cay(){
        StartMini3Cay(roomIDMini3Cay, roomTypeMini3Cay);
    }
    // The bet room buttons: the room that the spins send, with its jackpot; mini poker also asks for its free spins.
    public void ChangeBetMiniPoker(int roomId)
    {
        roomIDMiniPoker = roomId;
        DoProgress.instance.getFreeSpinGame(Constant.GAME_TYPE_MINI_POKER, roomIDMiniPoker);
        updateHuMoneyMinpoker();
    }
    /// <summary>
    /// Flips between 0 and 1; any other stored value becomes 0.
    /// </summary>
    public void ChangeRoomMiniPoker()
    {
        roomTypeMiniPoker = roomTypeMiniPoker == 0 ? 1 : 0;
    }
    public void ChangeBetMini3Cay(int roomId)
    {
        roomIDMini3Cay = roomId;
        updateHuMoneyMiniBaCay();
    }
    public void ChangeRoomMini3Cay()
    {
        roomTypeMini3Cay = roomTypeMini3Cay == 0 ? 1 : 0;
    }
    /// <summary>
    /// Update reads this flag on the next frame to choose the auto or manual reveal method.
    /// </summary>
    public void btnTuQuayMiniPoker()
    {
        checkAutoRotateMiniPoker = !checkAutoRotateMiniPoker;
    }
    public void btnQuayNhanhMiniPoker()
    {
        checkTangtocPoker = !checkTangtocPoker;
    }
    public void btnTuQuayMini3Cay()
    {
        checkAutoRotateMini3Cay = !checkAutoRotateMini3Cay;
    }
    /// <summary>
    /// The two speed buttons are kept in step with the flag, so exactly one of them is active.
    /// </summary>
    public void btnQuayNhanhMini3Cay()
    {
        checkTangToc3Cay = !checkTangToc3Cay;
        MiniBaCayManager.instance.btnSieuTocActive.SetActive(checkTangToc3Cay);
        MiniBaCayManager.instance.btnSieuTocDeactive.SetActive(!checkTangToc3Cay);
    }

    /// <summary>
    /// Ids 1 to 9 set the banner text; any other id leaves the previous text in place.
    /// </summary>
    public void displayTextCongratulationMiniPoker(int id)
    {
        switch (id)
        {
            case 1:
                txtCongratulationMiniPoker.text = "Nổ hũ";
                break;
            case 2:
                txtCongratulationMiniPoker.text = "Thùng phá sảnh";
                break;
            case 3:
                txtCongratulationMiniPoker.text = "Tứ quý";
                break;
            case 4:
                txtCongratulationMiniPoker.text = "Cù lũ";
                break;
            case 5:
                txtCongratulationMiniPoker.text = "Thùng";
                break;
            case 6:
                txtCongratulationMiniPoker.text = "Sảnh";
                break;
            case 7:
                txtCongratulationMiniPoker.text = "Sám";
                break;
            case 8:
                txtCongratulationMiniPoker.text = "Hai đôi";
                break;
            case 9:
                txtCongratulationMiniPoker.text = "Đôi J+";
                break;
        }



    }
    /// <summary>
    /// Ids 1 to 8 set the text; any other id leaves it unchanged. setResultMini3Cay calls this only
    /// for a non-zero result.
    /// </summary>
    public void displayTextCongratulationMini3Cay(int id)
    {
        switch (id)
        {
            case 1:
                txtCongratulationMini3Cay.text = "3 quân át";
                break;
            case 2:
                txtCongratulationMini3Cay.text = "3 lá cùng chất liên tiếp";
                break;
            case 3:
                txtCongratulationMini3Cay.text = "Sáp";
                break;
            case 4:
                txtCongratulationMini3Cay.text = "10 át cụ";
                break;
            case 5:
                txtCongratulationMini3Cay.text = "10 điểm";
                break;
            case 6:
                txtCongratulationMini3Cay.text = "8-9 điểm";
                break;
            case 7:
                txtCongratulationMini3Cay.text = "6-7 điểm";
                break;
            case 8:
                txtCongratulationMini3Cay.text = "Xịt rồi bạn ơi";
                break;

        }
    }
    /// <summary>
    /// Reveals the three cards at 1, 1.5 and 2 s and ends at 2.5 s. Turbo halves these times to
    /// 0.5, 0.75 and 1 s with the end at 1.25 s. As with mini poker, the flag is read on every
    /// frame.
    /// </summary>
    public void setResultMini3Cay()
    {
        float timeWaitCardOne = 1;
        float timeWaitCardTwo = 1.5f;
        float timeWaitCardThree = 2;
        float timeWaitEnd = 2.5f;
        if (checkTangToc3Cay)
        {
            timeWaitCardOne = timeWaitCardOne / 2;
            timeWaitCardTwo = timeWaitCardTwo / 2;
            timeWaitCardThree = timeWaitCardThree / 2;
            timeWaitEnd = timeWaitEnd / 2;
        }
        else
        {
            timeWaitCardOne = 1;
            timeWaitCardTwo = 1.5f;
            timeWaitCardThree = 2;
            timeWaitEnd = 2.5f;
        }
        if (checkCardAnimMini3Cay)
        {
            timeCheckCardAnimMini3Cay += Time.deltaTime;
            if (timeCheckCardAnimMini3Cay >= timeWaitCardOne)
            {
                allCardInGameMini3Cay[0].GetComponent<Animator>().Play("default");
                allCardChildMini3Cay[0].GetComponent<Image>().sprite = lstCard[lstResultIndexCardMini3Cay[0]];
                allCardChildMini3Cay[0].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (timeCheckCardAnimMini3Cay >= timeWaitCardTwo)
            {
                allCardInGameMini3Cay[1].GetComponent<Animator>().Play("default");
                allCardChildMini3Cay[1].GetComponent<Image>().sprite = lstCard[lstResultIndexCardMini3Cay[1]];
                allCardChildMini3Cay[1].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            }
            if (timeCheckCardAnimMini3Cay >= timeWaitCardThree)
            {
                allCardInGameMini3Cay[2].GetComponent<Animator>().Play("default");
                allCardChildMini3Cay[2].GetComponent<Image>().sprite = lstCard[lstResultIndexCardMini3Cay[2]];
                allCardChildMini3Cay[2].GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                // The congratulation text and the amount are both shown and then hidden 1.5 s
                // later by two name-based Invoke calls.
                if (indexResultMini3Cay != 0)
                {
                    txtCongratulationMini3Cay.gameObject.SetActive(true);
                    txtAddMoneyMini3Cay.gameObject.SetActive(true);
                    displayTextCongratulationMini3Cay(indexResultMini3Cay);
                    txtAddMoneyMini3Cay.gameObject.SetActive(true);
                    txtAddMoneyMini3Cay.SetText("+" + convertNumber(addMoneyMini3Cay));
                    Invoke("hideTxtCongratulationMini3Cay", 1.5f);
                    Invoke("hideTxtAddMoneyMini3Cay", 1.5f);
                }
                updateMoney();
            }
            if (timeCheckCardAnimMini3Cay >= timeWaitEnd)
            {
                checkCardAnimMini3Cay = false;
                timeCheckCardAnimMini3Cay = 0;
            }

        }
    }

}
