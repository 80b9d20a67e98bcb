/*
 * Tests FrmLinkWaitsChart, which takes a start and end time and totals LinkWaitEntity rows created
 * in that span into hourly buckets. The buckets sit in eachTimeLinkWaitKeyPairs, keyed as
 * yyyyMMddHHmm, each giving the seconds of UpStream, DownStream and Both. Each test clears the
 * table, inserts rows and opens or reloads a form. RunUntil then pumps messages until the static
 * IsComplete is true and the form's data is set, collecting the captions of any message boxes.
 * Series AreaSeries1 and AreaSeries2 of chartLinkWaitFlow are checked against the UpStream and
 * DownStream values.
 */
using Garretor.Dispenser.Enums;
using Garretor.Dispenser.UI.Forms.LinkWaits;
using Garretor.Internationalization;
using NUnit.Framework;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static Garretor.Dispenser.Tests.TestSupport;

namespace Garretor.Dispenser.Tests
{
    [TestFixture]
    [Apartment(System.Threading.ApartmentState.STA)]
    public class FrmLinkWaitsChartTests
    {
        private FrmLinkWaitsChart _form;

        [SetUp]
        public void ClearRows()
        {
            // Rows left by another test would otherwise fall into the spans these tests open.
            Execute("DELETE FROM LinkWaitEntity");
        }

        [TearDown]
        public void CloseForm()
        {
            _form?.Close();
            _form?.Dispose();
            _form = null;
        }

        private static string Text(params string[] path)
        {
            // Prefixes the form's own section, so Text("messageInfo1", "Title") reads that message
            // box's title.
            return GlobalInternationalizationManager.Language.Get(new[] { "garretor.dispenser.linkwaits", "FrmLinkWaitsChart" }.Concat(path).ToArray());
        }

        private static Tuple<DateTime, DateTime> Span(string start, string end)
        {
            return Tuple.Create(DateTime.Parse(start), DateTime.Parse(end));
        }

        /// <summary>
        /// Opens the chart for the span and waits for its load to finish.
        /// </summary>
        private FrmLinkWaitsChart Open(string start, string end)
        {
            _form = new FrmLinkWaitsChart(Span(start, end));
            // IsComplete is static and shared by every FrmLinkWaitsChart, so the dictionary check
            // is needed to know that this form's own data was filled.
            RunUntil(_form.Show, () => FrmLinkWaitsChart.IsComplete && _form.eachTimeLinkWaitKeyPairs != null);
            // Gives pending messages one more pass of the loop before the caller reads the chart.
            Application.DoEvents();
            return _form;
        }

        /// <summary>
        /// The seconds of one kind ("UpStream", "DownStream" or "Both") per hour.
        /// </summary>
        private double[] Seconds(string kind)
        {
            // Returns one value per hourly bucket, in the dictionary's order, which the tests
            // compare with the key order they assert.
            return _form.eachTimeLinkWaitKeyPairs.Values.Select(hour => hour[kind]).ToArray();
        }

        [Test]
        public void HourlyChart_ShowsTheSecondsOfEachTypePerHour()
        {
            Insert(LinkType.UpStream, "2026-12-10 09:00", "2026-12-10 09:20");
            Insert(LinkType.DownStream, "2026-12-10 10:00", "2026-12-10 10:30");

            // The span 08:00–12:00 gives four buckets, 08 to 11. The 20 minutes of UpStream are
            // 1200 seconds at index 1, and the 30 minutes of DownStream are 1800 seconds at index
            // 2.
            Open("2026-12-10 08:00", "2026-12-10 12:00");

            var chart = Find<Chart>(_form, "chartLinkWaitFlow");
            double[] Points(string series) => chart.Series[series].Points.Select(point => point.YValues[0]).ToArray();
            Assert.That(chart.Series["AreaSeries1"].Points.Select(point => point.AxisLabel), Is.EqualTo(new[] { "202612100800", "202612100900", "202612101000", "202612101100" }));
            Assert.That(Points("AreaSeries1"), Is.EqualTo(new double[] { 0, 1200, 0, 0 }));
            Assert.That(Points("AreaSeries2"), Is.EqualTo(new double[] { 0, 0, 1800, 0 }));
            Assert.That(Points("AreaSeries3"), Is.EqualTo(new double[] { 0, 0, 0, 0 }));
            // The title takes the first and last bucket keys, not the span's end.
            Assert.That(Find<Label>(_form, "txtChartLinkWaitFlowTitle").Text, Is.EqualTo(string.Format(Text("txtChartLinkWaitFlowTitle"), "202612100800", "202612101100")));
            Assert.That(chart.Visible && !Find<ProgressBar>(_form, "pbLinkWait").Visible);
        }

        [Test]
        public void SpanCheck_RefusesMoreThanThreeDaysAndOneSecond()
        {
            // A span of three days and two seconds is refused: the form shows the messageInfo1
            // box, loads nothing and closes or hides itself, which ends the wait.
            _form = new FrmLinkWaitsChart(Span("2026-12-10 08:00:00", "2026-12-13 08:00:02"));
            var captions = RunUntil(_form.Show, () => _form.IsDisposed || !_form.Visible);

            Assert.That(captions, Is.EqualTo(new[] { Text("messageInfo1", "Title") }));
            Assert.That(_form.eachTimeLinkWaitKeyPairs, Is.Null);
            // IsComplete is still true afterwards, so a refused span leaves no load marked as
            // running.
            Assert.That(FrmLinkWaitsChart.IsComplete);

            // One second less is accepted and gives 72 buckets, from 08:00 on the 10th to 07:00 on
            // the 13th.
            Open("2026-12-10 08:00:00", "2026-12-13 08:00:01");
            Assert.That(_form.eachTimeLinkWaitKeyPairs, Has.Count.EqualTo(72));
        }

        [Test]
        public void BusyGuard_WarnsAndStartsNothingWhileALoadRuns()
        {
            Insert(LinkType.UpStream, "2026-12-10 09:00", "2026-12-10 09:20");
            _form = new FrmLinkWaitsChart(Span("2026-12-10 08:00", "2026-12-10 12:00"));
            var second = new FrmLinkWaitsChart(Span("2026-12-11 08:00", "2026-12-11 12:00"));
            try
            {
                // The second form is shown while the first is still loading, so it is expected to
                // raise the messageInfo2 box and get no data.
                var loaded = RunUntil(() =>
                {
                    _form.Show();
                    second.Show();
                }, () => FrmLinkWaitsChart.IsComplete && _form.eachTimeLinkWaitKeyPairs != null);
                // The two reloads run back to back, so the second meets the first still running
                // and gets the same box. The data then holds the first reload's three buckets, 08
                // to 10.
                var reloaded = RunUntil(() =>
                {
                    _form.FrmLinkWaitsChart_ReLoad(Span("2026-12-10 08:00", "2026-12-10 11:00"));
                    _form.FrmLinkWaitsChart_ReLoad(Span("2026-12-10 08:00", "2026-12-10 11:00"));
                }, () => FrmLinkWaitsChart.IsComplete && _form.eachTimeLinkWaitKeyPairs.Count == 3);

                Assert.That(loaded.Concat(reloaded), Is.EqualTo(new[] { Text("messageInfo2", "Title"), Text("messageInfo2", "Title") }));
                Assert.That(second.eachTimeLinkWaitKeyPairs, Is.Null);
                Assert.That(Seconds("UpStream"), Is.EqualTo(new double[] { 0, 1200, 0 }));
            }
            finally
            {
                // The second form is not in the field, so the teardown would not close it.
                second.Close();
                second.Dispose();
            }
        }

        [Test]
        public void Reload_RebuildsTheChartForTheNewSpan()
        {
            Insert(LinkType.DownStream, "2026-12-11 14:00", "2026-12-11 14:45");
            Open("2026-12-10 08:00", "2026-12-10 10:00");

            // The condition waits for the new span's first key, because IsComplete is already true
            // from the opening load.
            RunUntil(() => _form.FrmLinkWaitsChart_ReLoad(Span("2026-12-11 13:00", "2026-12-11 15:00")),
                     () => FrmLinkWaitsChart.IsComplete && _form.eachTimeLinkWaitKeyPairs.ContainsKey("202612111300"));
            Application.DoEvents();

            // The span 13:00–15:00 gives buckets 13 and 14, and 14:00–14:45 of DownStream is 2700
            // seconds.
            Assert.That(_form.eachTimeLinkWaitKeyPairs.Keys, Is.EqualTo(new[] { "202612111300", "202612111400" }));
            Assert.That(Seconds("DownStream"), Is.EqualTo(new double[] { 0, 2700 }));
            Assert.That(Find<Chart>(_form, "chartLinkWaitFlow").Series["AreaSeries2"].Points.Select(point => point.YValues[0]), Is.EqualTo(new double[] { 0, 2700 }));
            Assert.That(Find<Label>(_form, "txtChartLinkWaitFlowTitle").Text, Is.EqualTo(string.Format(Text("txtChartLinkWaitFlowTitle"), "202612111300", "202612111400")));
        }

        [Test]
        public void Buckets_StartAtTheSpansHourPlusGradationAndSplitWaitsAtTheHour()
        {
            Insert(LinkType.UpStream, "2026-12-10 10:50", "2026-12-10 12:10");
            // Begun, or begun and ended, before the first bucket: counted from its key on.
            Insert(LinkType.DownStream, "2026-12-10 10:30", "2026-12-10 09:40", "2026-12-10 10:05");
            Insert(LinkType.UpStream, "2026-12-10 10:30", "2026-12-10 09:00", "2026-12-10 09:20");

            // The start of 10:30 is cut back to its hour, so the buckets are 10, 11 and 12, and
            // the 13:00 end opens none.
            Open("2026-12-10 10:30", "2026-12-10 13:00");

            Assert.That(_form.eachTimeLinkWaitKeyPairs.Keys, Is.EqualTo(new[] { "202612101000", "202612101100", "202612101200" }));
            // The wait from 10:50 to 12:10 splits at each hour into 600, 3600 and 600 seconds.
            Assert.That(Seconds("UpStream"), Is.EqualTo(new double[] { 600, 3600, 600 }));
            // The DownStream row counts only its 10:00–10:05 part, 300 seconds. The UpStream row
            // ended at 09:20, before the first bucket, and adds nothing.
            Assert.That(Seconds("DownStream"), Is.EqualTo(new double[] { 300, 0, 0 }));
        }

        [Test]
        public void Overlap_OfUpAndDownStreamCountsAsBothAndIsTakenOffTheEarlier()
        {
            Insert(LinkType.UpStream, "2026-12-10 10:00", "2026-12-10 10:20");
            Insert(LinkType.DownStream, "2026-12-10 10:15", "2026-12-10 10:30");
            // One wait wholly inside the other, then one running over the hour.
            Insert(LinkType.UpStream, "2026-12-10 11:00", "2026-12-10 11:50");
            Insert(LinkType.DownStream, "2026-12-10 11:10", "2026-12-10 11:20");
            Insert(LinkType.DownStream, "2026-12-10 11:40", "2026-12-10 12:10");
            // Both running over the hour, the later ending first.
            Insert(LinkType.UpStream, "2026-12-10 12:50", "2026-12-10 13:20");
            Insert(LinkType.DownStream, "2026-12-10 12:55", "2026-12-10 13:05");

            Open("2026-12-10 10:00", "2026-12-10 14:00");

            // In hour 10, UpStream has 1200 s and DownStream 900 s, sharing 10:15–10:20. Both is
            // 300 and each side loses it, giving 900 and 600.
            Assert.That(Seconds("UpStream"), Is.EqualTo(new double[] { 900, 1800, 300, 900 }));
            // In hour 11, UpStream has 3000 s and DownStream 600 + 1200, sharing 1200 s, which
            // leaves 1800 and 600. Hour 12 keeps 300 and 600 after sharing 12:55–13:00.
            Assert.That(Seconds("DownStream"), Is.EqualTo(new double[] { 600, 600, 600, 0 }));
            // In hour 13, UpStream 13:00–13:20 and DownStream 13:00–13:05 share 300 s, which
            // leaves DownStream with nothing.
            Assert.That(Seconds("Both"), Is.EqualTo(new double[] { 300, 1200, 300, 300 }));
        }

        [Test]
        public void Rows_AreDroppedWhenOverlappingTheNextOfTheirTypeDuplicatedOrIncomplete()
        {
            // A chain of one type: only the last wait stays.
            Insert(LinkType.UpStream, "2026-12-10 08:00", "2026-12-10 08:20");
            Insert(LinkType.UpStream, "2026-12-10 08:10", "2026-12-10 08:30");
            // Each of these waits starts before the one above ends, so only 08:25–08:40 counts:
            // 900 seconds.
            Insert(LinkType.UpStream, "2026-12-10 08:25", "2026-12-10 08:40");
            // A duplicate row counts once.
            Insert(LinkType.DownStream, "2026-12-10 09:00", "2026-12-10 09:10");
            Insert(LinkType.DownStream, "2026-12-10 09:00", "2026-12-10 09:10");
            // Without an end, or created outside the span: left out.
            Insert(LinkType.DownStream, "2026-12-10 09:30", null);
            // Created at 07:59 and at 10:00:01, just outside the 08:00–10:00 span, so neither row
            // counts although their waits lie inside it.
            Insert(LinkType.DownStream, "2026-12-10 07:59", "2026-12-10 09:40", "2026-12-10 09:50");
            Insert(LinkType.DownStream, "2026-12-10 10:00:01", "2026-12-10 09:40", "2026-12-10 09:50");

            Open("2026-12-10 08:00", "2026-12-10 10:00");

            Assert.That(Seconds("UpStream"), Is.EqualTo(new double[] { 900, 0 }));
            // DownStream counts the duplicated 09:00–09:10 wait once: 600 seconds in the 09
            // bucket.
            Assert.That(Seconds("DownStream"), Is.EqualTo(new double[] { 0, 600 }));
        }
    }
}
