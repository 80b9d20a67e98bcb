// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea : ChartNamedElement
    {
        public ChartArea3DStyle Area3DStyle { get; set; } = new ChartArea3DStyle();

        public Axis AxisX { get; set; } = new Axis();

        public Axis AxisY { get; set; } = new Axis();

        public ElementPosition Position { get; set; } = new ElementPosition();

        public Color BackColor { get; set; }
    }
}
