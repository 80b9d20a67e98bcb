// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Series : ChartNamedElement
    {
        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public Series(string name) : this()
        {
            Name = name;
        }

        public DataPointCollection Points { get; }

        public SeriesChartType ChartType { get; set; }

        /// <summary>
        /// Time: the Y values are times of day as fractions of a day.
        /// </summary>
        public ChartValueType YValueType { get; set; }

        public string ChartArea { get; set; }

        public Color Color { get; set; } = Color.SteelBlue;

        public string LegendText { get; set; }

        public bool IsValueShownAsLabel { get; set; }

        public bool IsXValueIndexed { get; set; }

        public string LabelFormat { get; set; }

        public int LabelAngle { get; set; }

        public Color LabelForeColor { get; set; } = Color.Black;

        public SmartLabelStyle SmartLabelStyle { get; set; } = new SmartLabelStyle();

        public string CustomProperties { get; set; }
    }
}
