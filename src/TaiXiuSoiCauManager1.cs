using UnityEngine;
using CP.ProChart;

public class TaiXiuSoiCauManager1 : MonoBehaviour {

    public static TaiXiuSoiCauManager1 instance;
    public ChartData2D dataSet;
    LineChart lineChart;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
        lineChart = GetComponent<LineChart>();
    }

    // Vẽ đường tổng điểm các phiên gần nhất từ dataSet.
    public void showLineChart1() {
        lineChart.SetValues(ref dataSet);
    }
}
