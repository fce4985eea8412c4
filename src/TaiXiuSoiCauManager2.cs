using UnityEngine;
using CP.ProChart;

public class TaiXiuSoiCauManager2 : MonoBehaviour {

    public static TaiXiuSoiCauManager2 instance;
    public ChartData2D dataSet;
    LineChart lineChart;
    ChartData2D shown;

    void Awake() {
        if (instance != null)
            return;
        instance = this;
        lineChart = GetComponent<LineChart>();
    }

    // GameManager sets a new dataSet with each session history: puts the new dice on the chart.
    void Update() {
        if (dataSet != shown) {
            shown = dataSet;
            lineChart.SetValues(ref shown);
        }
    }
}
