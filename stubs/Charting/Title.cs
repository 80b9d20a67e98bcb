// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Title : ChartNamedElement
    {
        public string Text { get; set; }

        public Font Font { get; set; }

        public Color ForeColor { get; set; } = Color.Black;

        /// <summary>
        /// Where in the chart the text is drawn.
        /// </summary>
        public ContentAlignment Alignment { get; set; } = ContentAlignment.TopCenter;

        public ElementPosition Position { get; set; } = new ElementPosition();

        public string DockedToChartArea { get; set; }
    }
}
