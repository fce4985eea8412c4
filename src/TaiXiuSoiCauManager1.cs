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

    // Draws the line of the latest sessions' totals from dataSet.
    public void showLineChart1() {
        lineChart.SetValues(ref dataSet);
    }
}
