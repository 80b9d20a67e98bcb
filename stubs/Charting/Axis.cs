// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Axis
    {
        public double Interval { get; set; }

        public DateTimeIntervalType IntervalType { get; set; }

        /// <summary>
        /// The top of the scale; NaN lets the painting take the highest column.
        /// </summary>
        public double Maximum { get; set; } = double.NaN;

        /// <summary>
        /// The bottom of the scale; NaN starts it at zero.
        /// </summary>
        public double Minimum { get; set; } = double.NaN;

        public LabelStyle LabelStyle { get; set; } = new LabelStyle();

        public Grid MajorGrid { get; set; } = new Grid();

        public StringAlignment TitleAlignment { get; set; }

        public Color TitleForeColor { get; set; } = Color.Black;

        public TextOrientation TextOrientation { get; set; }

        public bool IsMarginVisible { get; set; } = true;

        public Color LineColor { get; set; } = Color.Black;
    }
}
