/*
 * Hover effect that shows the first child and enlarges the object by 8%, then undoes both when the
 * pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseOverSoiCau : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.localScale = new Vector3(1.08f, 1.08f, 1);
        GameManager.instance.panelSoiCau22.transform.SetAsLastSibling();
    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
        transform.GetChild(0).gameObject.SetActive(false);
        transform.localScale = new Vector3(1, 1, 1);
        // If both buttons share a parent, this order matters: the later call leaves btnSoiCau
        // last, so it is drawn on top.
        GameManager.instance.btnDuDay.transform.SetAsLastSibling();
        GameManager.instance.btnSoiCau.transform.SetAsLastSibling();
    }
}
