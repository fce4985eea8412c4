/*
 * Toggles between two images on each click. isChoose holds the state: imgActive shows while it is
 * true and imgDeActive while it is false. Start resets it to true whatever the Inspector set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLineObj : MonoBehaviour
{
    public GameObject imgActive, imgDeActive;
    public bool isChoose = true;
	// Use this for initialization
	void Start ()
    {
        isChoose = true;
        imgActive.SetActive(true);
        imgDeActive.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void btnClick()
    {
        if (isChoose)
        {
            isChoose = false;
            imgActive.SetActive(false);
            imgDeActive.SetActive(true);
        }
        else
        {
            isChoose = true;
            imgActive.SetActive(true);
            imgDeActive.SetActive(false);
        }
    }
}
