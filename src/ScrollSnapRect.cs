/*
 * Slides a paged container to a chosen page. LerpToPage sets the target x, and Update eases
 * anchoredPosition toward it each frame until it is within 0.25 and snaps.
 */
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour {

    public static ScrollSnapRect instance;
    public int _currentPage;
    // The pages' content; each page is as wide as the scroll view.
    public RectTransform _container;
    public float decelerationRate = 10f;

    private bool _lerp;
    private float _lerpTo;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    void Update() {
        if (_lerp) {
            float x = _container.anchoredPosition.x;
            // Each frame closes decelerationRate × deltaTime of the gap: at 10 and 1/60 s that is
            // a sixth, so heading for page 2 of a 720-wide view (−1440) from 0, the first frame
            // reaches −240.
            x += (_lerpTo - x) * decelerationRate * Time.deltaTime;
            if (System.Math.Abs(_lerpTo - x) < 0.25f) {
                x = _lerpTo;
                _lerp = false;
            }
            _container.anchoredPosition = new Vector2(x, _container.anchoredPosition.y);
        }
    }

    public void LerpToPage(int page) {
        _currentPage = page;
        _lerpTo = -page * GetComponent<RectTransform>().rect.width;
        _lerp = true;
    }

    public void NextScreen() {
        LerpToPage(_currentPage + 1);
    }
}
