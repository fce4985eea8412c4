/*
 * Holds a static reference to the first enabled manager and its three action buttons for other
 * scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CaoThapManager : MonoBehaviour {
    public static CaoThapManager instance;
    public Button btnCaoActive;
    public Button btnThapActive;
    public Button btnLuotMoiActivte;
    void Awake () {
        // A later copy returns here and leaves the first instance in place.
        if(instance != null)
        {
            return;
        }
        instance = this;

    }
}
