// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// The chart's areas, series, legends or titles; a change repaints the chart.
    /// </summary>
    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly Chart _chart;

        internal ChartNamedElementCollection(Chart chart)
        {
            _chart = chart;
        }

        public T this[string name] => this.FirstOrDefault(element => element.Name == name) ?? throw new ArgumentException($"No element named '{name}'.", nameof(name));

        protected override void InsertItem(int index, T item)
        {
            item.Chart = _chart;
            base.InsertItem(index, item);
            _chart.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _chart.Invalidate();
        }
    }
}
