// Part of the stand-in for System.Windows.Forms.DataVisualization (unimplemented under Mono).
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// The points of one series; a change repaints the chart.
    /// </summary>
    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series _series;

        internal DataPointCollection(Series series)
        {
            _series = series;
        }

        /// <summary>
        /// Adds a point labelled with the X value; each Y is kept as a number.
        /// </summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            Add(new DataPoint
            {
                AxisLabel = Convert.ToString(xValue, CultureInfo.CurrentCulture),
                YValues = yValue.Select(y => Convert.ToDouble(y, CultureInfo.InvariantCulture)).ToArray()
            });
            return Count - 1;
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            _series.Chart?.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _series.Chart?.Invalidate();
        }
    }
}
