using UnityEngine;
using SimpleJSON;

public class PlayerObj : MonoBehaviour {

    public int isBanker;
    public string nickname;

    public void ResetPlayer() {
    }

    public void SetCardPlayer(Sprite card1, Sprite card2, Sprite card3, JSONNode result) {
    }

    public void SetHostRoom(int isBanker) {
    }

    public void SetResultPlayer(JSONNode moneyWin, int resultType) {
    }
}
