/*
 * Toggles the second child (index 1) on pointer enter and exit; btnDuong has no effect.
 */
using UnityEngine;

public class PointerUI : MonoBehaviour
{

    public void PointerEnter()
    {
        transform.GetChild(1).gameObject.SetActive(true);
    }

    public void PointerExit()
    {
        transform.GetChild(1).gameObject.SetActive(false);
    }

    public void btnDuong(int t){
       
    }
}
