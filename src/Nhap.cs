/*
 * Deactivates its own GameObject whenever An is invoked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Nhap : MonoBehaviour
{

    public void An() {
        gameObject.SetActive(false);
    }

}
