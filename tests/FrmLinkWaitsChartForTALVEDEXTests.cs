/*
 * Tests FrmLinkWaitsChartForTALVEDEX against rows in the LinkWaitEntity table. Each test starts
 * from an empty table, inserts waits around today and opens the form with the current theme's
 * colours. It then pumps the message loop until the upstream totals label shows the expected text
 * and the load has finished. The assertions read the 24 hourly columns from 08:00 onwards: Series1
 * holds CurrentLinkWait minutes and feeds the upstream label, and Series2 holds PreLinkWait
 * minutes and feeds the downstream label. Each label splits its total into day and night.
 */
using Garretor.Dispenser.Enums;
using Garretor.Dispenser.UI.Forms.LinkWaits;
using Garretor.Internationalization;
using Garretor.Windows;
using NUnit.Framework;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static Garretor.Dispenser.Tests.TestSupport;

namespace Garretor.Dispenser.Tests
{
    /// <summary>
    /// Windows Forms controls and the message loop that RunUntil pumps need a single-threaded
    /// apartment thread.
    /// </summary>
    [TestFixture]
    [Apartment(System.Threading.ApartmentState.STA)]
    public class FrmLinkWaitsChartForTALVEDEXTests
    {
        private FrmLinkWaitsChartForTALVEDEX _form;

        [SetUp]
        public void ClearRows()
        {
            // Rows left by another test would otherwise add to the totals asserted here.
            Execute("DELETE FROM LinkWaitEntity");
        }

        [TearDown]
        public void CloseForm()
        {
            // The null checks cover a test that fails before Open has set the field.
            _form?.Close();
            _form?.Dispose();
            _form = null;
        }

        /// <summary>
        /// The time on the picked day (0 today, -1 yesterday) at the given "HH:mm".
        /// </summary>
        private static string At(int day, string time)
        {
            // For example, At(1, "02:00") gives tomorrow's date followed by 02:00, which the first
            // test expects in the night part of today's chart.
            return $"{DateTime.Today.AddDays(day):yyyy-MM-dd} {time}";
        }

        private static string Totals(string line, string all, string day, string night)
        {
            // Fills the language file's format text for the label named by line with the all, day
            // and night durations, in that order.
            return string.Format(GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChartForTALVEDEX", line), all, day, night);
        }

        /// <summary>
        /// Does the action and waits until the log shows the upstream totals and its controls are enabled again.
        /// </summary>
        private void LoadUntil(Action action, string upStreamTotals)
        {
            // Waiting on the enabled today button and the hidden progress bar, as well as the
            // text, lets assertions run only once all three controls show the load as finished.
            RunUntil(action, () => Find<Label>(_form, "txtUpStream").Text == upStreamTotals && Find<Button>(_form, "btnToday").Enabled && !Find<ProgressBar>(_form, "pbLoading").Visible);
        }

        private FrmLinkWaitsChartForTALVEDEX Open(string upStreamTotals)
        {
            _form = new FrmLinkWaitsChartForTALVEDEX(Theme.CurrentTheme.FormForeColor, Theme.CurrentTheme.FormBackColor);
            LoadUntil(_form.Show, upStreamTotals);
            return _form;
        }

        private double[] Minutes(string series)
        {
            // The chart's values are fractions of a day, so multiplying by 24 × 60 gives minutes,
            // and rounding to six places drops floating-point residue. For example, 15 minutes is
            // 0.0104166… of a day and comes back as 15.
            return Find<Chart>(_form, "chartLinkWaitColumn").Series[series].Points.Select(point => Math.Round(point.YValues[0] * 24 * 60, 6)).ToArray();
        }

        private static double[] Hours(params (int Index, double Minutes)[] values)
        {
            // Index 0 is the 08:00 hour, matching the axis labels asserted below, so index 13 is
            // 21:00 and index 18 is 02:00 the next day.
            var hours = new double[24];
            foreach (var (index, minutes) in values) hours[index] = minutes;
            return hours;
        }

        [Test]
        public void StandbyLog_ShowsDayAndNightHoursAndTheirTotals()
        {
            Insert(LinkType.CurrentLinkWait, At(0, "09:10"), At(0, "09:25"));
            Insert(LinkType.PreLinkWait, At(0, "21:00"), At(0, "21:40"));
            Insert(LinkType.PreLinkWait, At(1, "02:00"), At(1, "02:30"));

            // The CurrentLinkWait row gives 15 day minutes and no night ones upstream. The two
            // PreLinkWait rows, 40 and 30 minutes, make the 01:10:00 night total downstream.
            Open(Totals("txtUpStream", "00:15:00", "00:15:00", "00:00:00"));

            var chart = Find<Chart>(_form, "chartLinkWaitColumn");
            // (hour + 8) % 24 gives 08 for index 0 and 07 for index 23, so the labels run from
            // 08:00 round to 07:00.
            Assert.That(chart.Series["Series1"].Points.Select(point => point.AxisLabel), Is.EqualTo(Enumerable.Range(0, 24).Select(hour => $"{(hour + 8) % 24:00}:00")));
            Assert.That(Minutes("Series1"), Is.EqualTo(Hours((1, 15))));
            Assert.That(Minutes("Series2"), Is.EqualTo(Hours((13, 40), (18, 30))));
            Assert.That(chart.Series["Series1"].Points[0].LabelForeColor, Is.EqualTo(Color.Transparent));
            Assert.That(Find<Label>(_form, "txtDownStream").Text, Is.EqualTo(Totals("txtDownStream", "01:10:00", "00:00:00", "01:10:00")));
        }

        [Test]
        public void DayNavigation_ReloadsTheLogForThePickedDay()
        {
            Insert(LinkType.CurrentLinkWait, At(-1, "09:00"), At(-1, "09:10"));
            Insert(LinkType.CurrentLinkWait, At(0, "09:00"), At(0, "09:20"));
            Insert(LinkType.CurrentLinkWait, At(1, "09:00"), At(1, "09:30"));
            // Each day holds one CurrentLinkWait of 10, 20 or 30 minutes, so the upstream total
            // tells which day was loaded.
            string Day(string minutes) => Totals("txtUpStream", $"00:{minutes}:00", $"00:{minutes}:00", "00:00:00");
            Open(Day("20"));
            var disabled = 0;
            // The handler is attached after the first load, so it counts only the four loads
            // started by the buttons below, each expected to disable the today button once.
            Find<Button>(_form, "btnToday").EnabledChanged += (sender, e) => disabled += ((Control)sender).Enabled ? 0 : 1;

            // Page up steps back a day, page down steps forward a day at a time, and the today
            // button returns to today.
            LoadUntil(Find<Button>(_form, "btnPageUp").PerformClick, Day("10"));
            Assert.That(Find<DateTimePicker>(_form, "dtDate").Value.Date, Is.EqualTo(DateTime.Today.AddDays(-1)));
            LoadUntil(Find<Button>(_form, "btnPageDown").PerformClick, Day("20"));
            LoadUntil(Find<Button>(_form, "btnPageDown").PerformClick, Day("30"));
            LoadUntil(Find<Button>(_form, "btnToday").PerformClick, Day("20"));

            Assert.That(Find<DateTimePicker>(_form, "dtDate").Value.Date, Is.EqualTo(DateTime.Today));
            Assert.That(disabled, Is.EqualTo(4));
        }

        [Test]
        public void StandbyLog_SplitsAtTheHourAndLeavesOutOverlappedDuplicatedAndIncompleteRows()
        {
            // A wait running over the hour: 10, 60 and 10 minutes.
            Insert(LinkType.CurrentLinkWait, At(0, "09:50"), At(0, "11:10"));
            // Begun, or begun and ended, before the shift: counted from its first hour on.
            Insert(LinkType.CurrentLinkWait, At(0, "08:05"), At(0, "07:50"), At(0, "08:05"));
            // This wait ends at 07:30, before the first hour, so it adds nothing, while the row
            // above adds its 08:00–08:05 part at index 0.
            Insert(LinkType.PreLinkWait, At(0, "08:01"), At(0, "07:00"), At(0, "07:30"));
            // A chain of one type: only the last wait stays.
            Insert(LinkType.PreLinkWait, At(0, "13:00"), At(0, "13:20"));
            // Each of these waits starts before the previous one ends, so only 13:25–13:40 counts:
            // 15 minutes at index 5.
            Insert(LinkType.PreLinkWait, At(0, "13:10"), At(0, "13:30"));
            Insert(LinkType.PreLinkWait, At(0, "13:25"), At(0, "13:40"));
            // A duplicate row counts once.
            Insert(LinkType.PreLinkWait, At(0, "15:00"), At(0, "15:10"));
            Insert(LinkType.PreLinkWait, At(0, "15:00"), At(0, "15:10"));
            // Without an end, or created outside both shifts: left out.
            Insert(LinkType.PreLinkWait, At(0, "16:00"), null);
            // This row is created tomorrow at 09:00, so its 10 minutes today are not counted.
            Insert(LinkType.PreLinkWait, At(1, "09:00"), At(0, "17:00"), At(0, "17:10"));

            // Upstream is 5 + 10 + 60 + 10 = 85 minutes, all in day hours.
            Open(Totals("txtUpStream", "01:25:00", "01:25:00", "00:00:00"));

            Assert.That(Minutes("Series1"), Is.EqualTo(Hours((0, 5), (1, 10), (2, 60), (3, 10))));
            Assert.That(Minutes("Series2"), Is.EqualTo(Hours((5, 15), (7, 10))));
            // Downstream is 15 minutes from the chain plus 10 from the duplicated row.
            Assert.That(Find<Label>(_form, "txtDownStream").Text, Is.EqualTo(Totals("txtDownStream", "00:25:00", "00:25:00", "00:00:00")));
        }
    }
}
