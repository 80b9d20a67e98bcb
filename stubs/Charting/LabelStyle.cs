// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class LabelStyle
    {
        /// <summary>
        /// The angle of the X labels, in degrees clockwise.
        /// </summary>
        public int Angle { get; set; }

        public Color ForeColor { get; set; } = Color.Black;

        public string Format { get; set; }
    }
}
