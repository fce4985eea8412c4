/*
 * Shows three dice faces from GameManager's values when the object is enabled and marks the round
 * as Tai or Xiu. It then shows GameManager's nextTurn object.
 */
using UnityEngine;
using System.Timers;


using DG.Tweening;
using TMPro;
using Facebook.Unity;

using UnityEngine.UI;

public class Dice : MonoBehaviour {
    public static Dice instance;
    public Sprite[] faceOfDice;

    // Use this for initialization
    void Awake()
    {
        if (instance != null) return;
        instance = this;
    }

    void OnEnable()
    {
        // The faces are set on the first three children, so fewer than three children skips all of
        // OnEnable.
        if (transform == null || transform.childCount < 3) return;
        // dice1, dice2 and dice3 must run from 1 to faceOfDice.Length. A 0 would index -1 and throw.
        transform.GetChild(0).GetComponent<Image>().sprite = faceOfDice[GameManager.instance.dice1 - 1];
        transform.GetChild(1).GetComponent<Image>().sprite = faceOfDice[GameManager.instance.dice2 - 1];
        transform.GetChild(2).GetComponent<Image>().sprite = faceOfDice[GameManager.instance.dice3 - 1];

        // A result of 10 or less sets isXiu, and 11 or more sets isTai. Neither flag is cleared
        // here, so the reset must happen elsewhere.
        if (GameManager.instance.result <= 10)
        {
            GameManager.instance.isXiu = true;
        }
        else
        {
            GameManager.instance.isTai = true;
        }
        
        
        // With a delay of 0, Invoke runs hide through Unity's scheduler instead of calling it
        // directly inside OnEnable.
        Invoke("hide", 0);
    }

    void hide() {
        GameManager.instance.nextTurn.SetActive(true);
    }
}
