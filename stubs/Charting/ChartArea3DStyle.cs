// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
    }
}
