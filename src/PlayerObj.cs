/*
 * Shows one seat of a three-card table: its three cards, point text, money result and host mark,
 * and clears them between rounds. ResetPlayer hides the "Card" child and the three card images,
 * and SetCardPlayer turns the images on again with the given sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class PlayerObj : MonoBehaviour {

    public int isBanker;
    public string nickname;

    public Image imgCard1;
    public Image imgCard2;
    public Image imgCard3;
    public Text txtDiem;
    public Text txtMoneyWin;
    public GameObject imgHost;

    // Clears the last round's cards and result
    public void ResetPlayer() {
        transform.Find("Card").gameObject.SetActive(false);
        imgCard1.gameObject.SetActive(false);
        imgCard2.gameObject.SetActive(false);
        imgCard3.gameObject.SetActive(false);
        txtDiem.text = string.Empty;
        txtMoneyWin.text = string.Empty;
    }

    // Turns the cards: shows their faces and the points
    public void SetCardPlayer(Sprite card1, Sprite card2, Sprite card3, JSONNode result) {
        imgCard1.sprite = card1;
        imgCard2.sprite = card2;
        imgCard3.sprite = card3;
        imgCard1.gameObject.SetActive(true);
        imgCard2.gameObject.SetActive(true);
        imgCard3.gameObject.SetActive(true);
        // The result node becomes text through SimpleJSON's implicit string conversion and is
        // shown as it is.
        txtDiem.text = result;
    }

    public void SetHostRoom(int isBanker) {
        // Only the value 1 shows the host mark; any other value hides it.
        imgHost.SetActive(isBanker == 1);
    }

    // resultType 1 is a win
    public void SetResultPlayer(JSONNode moneyWin, int resultType) {
        txtMoneyWin.text = (resultType == 1 ? "+" : "") + Utils._toPrettyString(moneyWin.AsLong);
    }
}
