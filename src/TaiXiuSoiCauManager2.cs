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

    // GameManager thay dataSet mới mỗi lần có lịch sử phiên: đưa bộ xúc xắc mới lên biểu đồ.
    void Update() {
        if (dataSet != shown) {
            shown = dataSet;
            lineChart.SetValues(ref shown);
        }
    }
}
