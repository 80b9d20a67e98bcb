// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ElementPosition
    {
        public bool Auto { get; set; } = true;

        public float X { get; set; }

        public float Y { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }
    }
}
