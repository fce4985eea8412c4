/*
 * Exposes two button objects through a static instance, which is claimed by whichever object runs
 * Awake first.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniBaCayManager : MonoBehaviour
{
    public static MiniBaCayManager instance;

    public GameObject btnSieuTocActive, btnSieuTocDeactive;

    private void Awake()
    {
        if (instance != null)
            return;
        instance = this;
    }

}
