using UnityEngine;
using CP.ProChart;

public class TaiXiuSoiCauManager2 : MonoBehaviour {

    public static TaiXiuSoiCauManager2 instance;
    public ChartData2D dataSet;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }
}
