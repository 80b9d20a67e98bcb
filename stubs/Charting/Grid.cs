// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Grid
    {
        public bool Enabled { get; set; } = true;
    }
}
