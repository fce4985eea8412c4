// Stand-in for the ProChart chart package (CP.ProChart): a chart's data keeps its values, a chart keeps
// the data it is given, nothing is drawn.
using System.Collections.Generic;

namespace CP.ProChart
{
    public class ChartData2D
    {
        readonly Dictionary<(int, int), float> values = new Dictionary<(int, int), float>();

        public float this[int row, int column]
        {
            get => values.TryGetValue((row, column), out float v) ? v : 0;
            set => values[(row, column)] = value;
        }
    }

    public class LineChart : UnityEngine.MonoBehaviour
    {
        internal ChartData2D values;

        public void SetValues(ref ChartData2D data) => values = data;
    }
}
