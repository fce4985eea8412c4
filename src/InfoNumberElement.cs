/*
 * Click redraws the object from its tag and isChoice, which it never changes itself: a "circle" is
 * tinted or cleared, an "image" swaps which of its first two children is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoNumberElement : MonoBehaviour {

	public bool isChoice;
	public int number;

	void Start () {
	}
	
	public void Click() {
		if (gameObject.tag == "circle") {
			if (isChoice) {
				// Integer Random.Range excludes 255, so each channel falls in 0 to 254, with alpha
				// fixed at 150.
				gameObject.GetComponent<Image>().color = new Color32((byte)Random.Range(0, 255), (byte)Random.Range(0, 255), (byte)Random.Range(0, 255), 150);
			} else {
				gameObject.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
			}
		}

		if (gameObject.tag == "image") {
			if (isChoice) {
				gameObject.transform.GetChild(0).gameObject.SetActive(false);
				gameObject.transform.GetChild(1).gameObject.SetActive(true);
			} else {
				gameObject.transform.GetChild(0).gameObject.SetActive(true);
				gameObject.transform.GetChild(1).gameObject.SetActive(false);
			}
		}
	}
}
