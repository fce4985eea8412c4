/*
 * Shrinks the object to 98% in x and y while the pointer hovers, and restores scale 1 on exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseOver : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        transform.localScale = new Vector3(0.98f, 0.98f, 1);
    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
        transform.localScale = new Vector3(1, 1, 1);
    }
}
