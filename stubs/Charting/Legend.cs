// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Legend : ChartNamedElement
    {
        public Legend(string name)
        {
            Name = name;
        }

        public LegendSeparatorStyle HeaderSeparator { get; set; }

        public Docking Docking { get; set; }

        public Color ForeColor { get; set; } = Color.Black;

        public Color BackColor { get; set; }
    }
}
