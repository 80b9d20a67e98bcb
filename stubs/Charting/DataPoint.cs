// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class DataPoint
    {
        /// <summary>
        /// The text under the point's column.
        /// </summary>
        public string AxisLabel { get; set; }

        public double[] YValues { get; set; }

        /// <summary>
        /// The colour of the value label; Empty takes the series' colour.
        /// </summary>
        public Color LabelForeColor { get; set; }
    }
}
