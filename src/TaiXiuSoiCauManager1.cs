using UnityEngine;
using CP.ProChart;

public class TaiXiuSoiCauManager1 : MonoBehaviour {

    public static TaiXiuSoiCauManager1 instance;
    public ChartData2D dataSet;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
    }

    public void showLineChart1() {
    }
}
