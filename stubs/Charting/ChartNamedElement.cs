// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// An element of a chart's collections, found there by its name.
    /// </summary>
    public abstract class ChartNamedElement
    {
        public string Name { get; set; }

        internal Chart Chart { get; set; }
    }
}
