using UnityEngine;

public class ScrollSnapRect : MonoBehaviour {

    public static ScrollSnapRect instance;
    public int _currentPage;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    public void LerpToPage(int p0) {
    }

    public void NextScreen() {
    }
}
