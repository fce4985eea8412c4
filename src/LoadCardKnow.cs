/*
 * Rebuilds the known-card scroll view each time this object is enabled.
 */
using UnityEngine;
public class LoadCardKnow : MonoBehaviour
{
    private void OnEnable()
    {
        GameManager.instance.displayScrollViewCardKnow();
    }
}
