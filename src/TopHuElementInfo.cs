/*
 * Fills a row with an icon, a name and an amount, then tweens a stored number to the amount over
 * two seconds. FixedUpdate rewrites the amount text from that number on each physics step,
 * replacing the string SetInfo set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TopHuElementInfo : MonoBehaviour
{

    public Image iconGame;

    public Text nameGame;

    public Text moneyHu;

    private long moneyPlayer;

    public void Clear(){
        nameGame.text = string.Empty;
        moneyHu.text = string.Empty;
    }


    public void SetInfo(Sprite _iconGame,string _nameGame,string _moneyHu,long money)
    {
        iconGame.GetComponent<Image>().sprite = _iconGame;
        nameGame.text = _nameGame;
        moneyHu.text =  _moneyHu;
        // The tween starts from the current moneyPlayer, so a second call counts from the last
        // value reached.
        DOTween.To(()=>moneyPlayer, x=> moneyPlayer = x, money, 2f);
    }

    public string _toPrettyString( long number) {
		string returnValue = string.Empty;
		// "#,0" groups thousands with no leading zero: 5 prints "5".
		if(number != 0) {
			returnValue = string.Format("{0:#,0}", number);
		} else {
			returnValue = "0";
		}
		return returnValue.Trim();
	}


    private void FixedUpdate() {
        if(moneyHu != null) {
            moneyHu.text = _toPrettyString(moneyPlayer);
        }
    }
}
