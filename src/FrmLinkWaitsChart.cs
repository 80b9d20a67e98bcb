/*
 * Shows, for a chosen time span, how long the upstream and downstream links waited in each time
 * bucket, as a stacked column chart. Load or an outside call to FrmLinkWaitsChart_ReLoad starts
 * bwLinkWait. Its DoWork runs LoadDataListAsync on the worker thread: the method reads
 * LinkWaitEntity rows through FreeSql, cuts them into one-hour buckets and splits each bucket's
 * wait time into UpStream-only, DownStream-only and Both (the two overlapping). The totals go to
 * the UI thread through BeginInvoke, where SetStackChart rebuilds the chart. The static IsComplete
 * flag is shared by all instances and lets only one load run at a time; RunWorkerCompleted and
 * FormClosing set it back.
 */
using FreeSql.Extensions.EntityUtil;
using Garretor.Dispenser.Comparator.LinkWait;
using Garretor.Dispenser.Entities.LinkWaits;
using Garretor.Dispenser.Enums;
using Garretor.Internationalization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Garretor.Dispenser.UI.Forms.LinkWaits
{
    public class FrmLinkWaitsChart : Garretor.Windows.ThemeForm
    {
        /// <summary>
        /// Assigned only after InitializeComponent succeeds, so every catch block calls it with ?.
        /// in case construction failed first.
        /// </summary>
        ILogger _logger;

        /// <summary>
        /// Item1 is the start and Item2 the end of the span to chart. Both the loader and the Load
        /// span check read it, and ReLoad replaces it.
        /// </summary>
        Tuple<DateTime, DateTime> _predicateTuple;

        /// <summary>
        /// Result of the last load. Keys are bucket starts formatted "yyyyMMddHHmm"; each inner map
        /// holds "UpStream", "DownStream" and "Both" in seconds. It is rebuilt on the worker thread
        /// and then handed to SetStackChart on the UI thread.
        /// </summary>
        internal Dictionary<string, Dictionary<string, double>> eachTimeLinkWaitKeyPairs;
        /// <summary>
        /// Set when an instance is built and cleared when one closes. Because it is static, it
        /// reflects whichever instance changed it last.
        /// </summary>
        public static bool IsVisible { get; private set; } = false;
        /// <summary>
        /// Load gate shared by every instance: true means no load is running. It is set to false
        /// just before RunWorkerAsync and back to true when the worker completes or a form closes.
        /// </summary>
        public static bool IsComplete { get; private set; } = true;

        public FrmLinkWaitsChart(Tuple<DateTime, DateTime> predicateTuple)
        {
            try
            {
                InitializeComponent();
                _logger = Garretor.Logging.LoggerFactory.Instance.CreateLogger<FrmLinkWaitsChart>();
                _predicateTuple = predicateTuple;
                FrmLinkWaitsChart.IsVisible = true;
                // Replaces the designer's default caption with the localized title.
                Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChart", "Title");
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void FrmLinkWaitsChart_Load(object sender, EventArgs e)
        {
            try
            {
                if (IsComplete)
                {
                    // Refuses spans longer than three days and one second. Example: from day 1
                    // 00:00:00 to day 4 00:00:01 is allowed, because the two are equal and not
                    // less; 00:00:02 is refused.
                    if (_predicateTuple.Item1.AddDays(3).AddSeconds(1) < _predicateTuple.Item2)
                    {
                        // The form is closed before the message is shown. The return keeps the
                        // worker from starting, so IsComplete stays true.
                        this.Close();
                        new Windows.Themes.ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChart", "messageInfo1", "Message"), GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChart", "messageInfo1", "Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    // Setting the gate before starting means a second request during this load
                    // gets the warning below. It also keeps RunWorkerAsync from being called on a
                    // busy worker, which would throw InvalidOperationException.
                    IsComplete = false;
                    this.bwLinkWait.RunWorkerAsync();
                }
                else
                {
                    // Another load, possibly in another instance, still holds the gate.
                    new Windows.Themes.ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChart", "messageInfo2", "Message"), GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChart", "messageInfo2", "Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reruns the load for a new span on an open form. Unlike Load it applies no span-length
        /// limit, and the new span is stored whether or not the gate lets the load start.
        /// </summary>
        public void FrmLinkWaitsChart_ReLoad(Tuple<DateTime, DateTime> predicateTuple)
        {
            try
            {
                _predicateTuple = predicateTuple;
                if (IsComplete)
                {
                    IsComplete = false;
                    this.bwLinkWait.RunWorkerAsync();
                }
                else
                {
                    new Windows.Themes.ThemeMessageBox().Show(GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChart", "messageInfo2", "Message"), GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChart", "messageInfo2", "Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void bwLinkWait_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // DoWork runs on the worker thread, so control changes are posted to the UI
                // thread: the bar is reset and the chart hidden until RunWorkerCompleted shows it
                // again.
                this.BeginInvoke(() =>
                {
                    pbLinkWait.Value = 0;
                    pbLinkWait.Visible = true;
                    chartLinkWaitFlow.Visible = false;
                });
                // Runs synchronously on the worker thread despite its name. It catches its own
                // exceptions, so the worker always completes normally.
                this.LoadDataListAsync(sender as BackgroundWorker);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void bwLinkWait_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // The progress bar's default maximum is 100, and larger values throw. The clamp
                // caps any overshoot from the step-based reports.
                pbLinkWait.Value = e.ProgressPercentage <= 100 ? e.ProgressPercentage : 100;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void bwLinkWait_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // RunWorkerCompleted runs on the UI thread. Setting the flag back here allows the
                // next load. A form closed meanwhile gave the flag up on closing, and another form
                // may hold it now.
                pbLinkWait.Visible = false;
                chartLinkWaitFlow.Visible = true;
                if (!IsDisposed) IsComplete = true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Older version of the loader, marked Obsolete. It selects rows by CurrentTime, fills in
        /// missing end times, splits waits into hour pieces, then walks each hour's pieces to
        /// divide time into single-type and Both totals.
        /// </summary>
        [Obsolete]
        private void _LoadDataListAsync(BackgroundWorker backWorker)
        {
            try
            {

                // Without a span nothing can be queried, so the method shows an error and stops.
                if (_predicateTuple == null)
                {
                    new Windows.Themes.ThemeMessageBox().Show("SQL content is None", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                var linkWaitSql = GlobalManager.Instance.FreeSql.Select<LinkWaitEntity>()
                    .Where(w => w.CurrentTime >= _predicateTuple.Item1 && w.CurrentTime <= _predicateTuple.Item2).ToSql();
                var linkWaitData = GlobalManager.Instance.FreeSql.Select<LinkWaitEntity>().WithSql(linkWaitSql).ToList();
                backWorker.ReportProgress(10);


                var linkWaitKeyPairs = new Dictionary<string, List<KeyValuePair<LinkType, Tuple<DateTime, DateTime>>>>();
                // Buckets start on the whole hour of Item1. They are created hourly until the
                // earlier of now and Item2.
                var eachTime = new DateTime(_predicateTuple.Item1.Year, _predicateTuple.Item1.Month, _predicateTuple.Item1.Day, _predicateTuple.Item1.Hour, 0, 0);
                eachTimeLinkWaitKeyPairs = new Dictionary<string, Dictionary<string, double>>();
                while (eachTime < (DateTime.Now < _predicateTuple.Item2 ? DateTime.Now : _predicateTuple.Item2))
                {
                    linkWaitKeyPairs.Add(eachTime.ToString("yyyyMMddHHmm"), new List<KeyValuePair<LinkType, Tuple<DateTime, DateTime>>>());
                    eachTime = eachTime.AddHours(1);
                }

                // For one link type, walks that type's rows in list order. A row with no end time
                // is closed at the next same-type row's start, and the last open row is closed at
                // Item2. The entities are changed in place.
                Action<List<LinkWaitEntity>, LinkType> SetLinkWaitEndTime = (dataList, linktype) =>
                {
                    LinkWaitEntity frontLinkWaitEntity = null;
                    dataList.Where(w => w.LinkType == linktype).ForEach(linkwaitdata =>
                    {
                        if (null != frontLinkWaitEntity)
                        {
                            if (!frontLinkWaitEntity.WaitEndTime.HasValue)
                            {
                                frontLinkWaitEntity.WaitEndTime = linkwaitdata.WaitStartTime;
                            }
                        }
                        frontLinkWaitEntity = linkwaitdata;
                    });
                    if (null != frontLinkWaitEntity)
                    {
                        if (!frontLinkWaitEntity.WaitEndTime.HasValue)
                            frontLinkWaitEntity.WaitEndTime = _predicateTuple.Item2;
                    }
                };
                // Splits each wait into pieces by hour. While the remaining piece reaches at least
                // one hour past its start, it is cut at the next whole hour. A shorter remainder
                // is stored whole under its start hour.
                Action<List<LinkWaitEntity>> SetLinkWaitKeyPairs = (dataList) =>
                 {
                     for (int i = 0; i < dataList.Count; i++)
                     {
                         var dtStartTime = dataList[i].WaitStartTime;
                         var dtEndTime = dataList[i].WaitEndTime.Value;
                         while (true)
                         {
                             if (dtStartTime.AddHours(1) > dtEndTime)
                             {
                                 if (linkWaitKeyPairs.ContainsKey(dtStartTime.ToString("yyyyMMddHH")))
                                 {
                                     var keypair = linkWaitKeyPairs[dtStartTime.ToString("yyyyMMddHH")].Where(w => w.Key == dataList[i].LinkType).LastOrDefault();
                                     if (keypair.Value != null)
                                     {
                                         // If the new piece starts inside the hour's last segment
                                         // of the same type and runs past its end, that segment is
                                         // stretched to the new end rather than adding a second
                                         // one.
                                         if (dtStartTime.Between(keypair.Value.Item1, keypair.Value.Item2) && keypair.Value.Item2 < dtEndTime)
                                         {
                                             var adjustKeypair = new KeyValuePair<LinkType, Tuple<DateTime, DateTime>>(dataList[i].LinkType, Tuple.Create(keypair.Value.Item1, dtEndTime));
                                             linkWaitKeyPairs[dtStartTime.ToString("yyyyMMddHH")].Remove(keypair);
                                             linkWaitKeyPairs[dtStartTime.ToString("yyyyMMddHH")].Add(adjustKeypair);
                                         }
                                         else
                                         {
                                             linkWaitKeyPairs[dtStartTime.ToString("yyyyMMddHH")].Add(new KeyValuePair<LinkType, Tuple<DateTime, DateTime>>(dataList[i].LinkType, Tuple.Create(dtStartTime, dtEndTime)));
                                         }
                                     }
                                     else
                                     {
                                         linkWaitKeyPairs[dtStartTime.ToString("yyyyMMddHH")].Add(new KeyValuePair<LinkType, Tuple<DateTime, DateTime>>(dataList[i].LinkType, Tuple.Create(dtStartTime, dtEndTime)));
                                     }
                                 }
                                 break;
                             }
                             else
                             {
                                 // Next whole hour after the current piece start. For example,
                                 // 10:50 gives 11:00, and the loop continues from there.
                                 var eachHourEndTime = new DateTime(dtStartTime.Year, dtStartTime.Month, dtStartTime.Day, dtStartTime.Hour, 0, 0).AddHours(1);
                                 if (linkWaitKeyPairs.ContainsKey(dtStartTime.ToString("yyyyMMddHH")))
                                     linkWaitKeyPairs[dtStartTime.ToString("yyyyMMddHH")].Add(new KeyValuePair<LinkType, Tuple<DateTime, DateTime>>(dataList[i].LinkType, Tuple.Create(dtStartTime, eachHourEndTime)));
                                 dtStartTime = eachHourEndTime;
                             }
                         }
                     }
                 };
                // End times must be filled for both types before splitting, because the split
                // reads WaitEndTime.Value.
                SetLinkWaitEndTime(linkWaitData, LinkType.UpStream);
                SetLinkWaitEndTime(linkWaitData, LinkType.DownStream);
                SetLinkWaitKeyPairs(linkWaitData);


                backWorker.ReportProgress(40);

                // Integer share of 40 progress points per bucket. Example: 24 buckets give 1 and
                // 50 give 0; an empty bucket set throws DivideByZeroException, which the catch
                // logs.
                var progressStep = (int)Math.Floor((double)(40 / linkWaitKeyPairs.Count));
                linkWaitKeyPairs.ForEach(data =>
                {
                    eachTimeLinkWaitKeyPairs.Add(data.Key, new Dictionary<string, double> { { "UpStream", 0 }, { "DownStream", 0 }, { "Both", 0 } });

                    if (data.Value.Count > 0)
                    {
                        // kpSource is the segment still being accounted. A later segment of the
                        // other type that starts before kpSource ends sends the overlap to Both,
                        // credits kpSource's type with the time before the overlap, and shrinks
                        // kpSource to begin at the overlap end. Any other segment credits kpSource
                        // in full and becomes the new source.
                        var kpSource = data.Value[0];
                        var kp = new KeyValuePair<LinkType, Tuple<DateTime, DateTime>>();
                        for (int i = 1; i < data.Value.Count; i++)
                        {
                            var kpCompareStart = DateTime.MinValue;
                            var kpCompareEnd = DateTime.MinValue;
                            if (data.Value[i].Key != kpSource.Key)
                            {
                                if (data.Value[i].Value.Item1 <= kpSource.Value.Item2)
                                {
                                    kpCompareStart = kpSource.Value.Item1 > data.Value[i].Value.Item1 ? kpSource.Value.Item1 : data.Value[i].Value.Item1;
                                    kpCompareEnd = kpSource.Value.Item2 < data.Value[i].Value.Item2 ? kpSource.Value.Item2 : data.Value[i].Value.Item2;
                                    eachTimeLinkWaitKeyPairs[data.Key]["Both"] += (kpCompareEnd - kpCompareStart).TotalSeconds;
                                }
                            }
                            // Anaysis data
                            if (DateTime.Compare(kpCompareStart, DateTime.MinValue) == 0)
                            {
                                switch (kpSource.Key)
                                {
                                    case LinkType.UpStream:
                                        eachTimeLinkWaitKeyPairs[data.Key]["UpStream"] += (kpSource.Value.Item2 - kpSource.Value.Item1).TotalSeconds;
                                        break;
                                    case LinkType.DownStream:
                                        eachTimeLinkWaitKeyPairs[data.Key]["DownStream"] += (kpSource.Value.Item2 - kpSource.Value.Item1).TotalSeconds;
                                        break;
                                }
                                kpSource = data.Value[i];
                            }
                            else
                            {
                                //以前的待机时间
                                switch (kpSource.Key)
                                {
                                    case LinkType.UpStream:
                                        eachTimeLinkWaitKeyPairs[data.Key]["UpStream"] += (kpCompareStart - kpSource.Value.Item1).TotalSeconds;
                                        break;
                                    case LinkType.DownStream:
                                        eachTimeLinkWaitKeyPairs[data.Key]["DownStream"] += (kpCompareStart - kpSource.Value.Item1).TotalSeconds;
                                        break;
                                }
                                kpSource = new KeyValuePair<LinkType, Tuple<DateTime, DateTime>>(kpSource.Key, Tuple.Create(kpCompareEnd, kpSource.Value.Item2));
                            }

                            // ReportProgress
                            backWorker.ReportProgress(this.pbLinkWait.Value + progressStep);
                        }
                        // Tuple values are compared by reference here. They are equal only when
                        // kpSource is still the last list entry itself, not a shrunk copy.
                        kp = data.Value[data.Value.Count - 1];
                        //比较集合最后一个数据 
                        if (kp.Value != kpSource.Value)
                        {
                            // Overlap bounds with the last entry. The source's type gets the time
                            // before and after that overlap.
                            var kp1CompareStart = kpSource.Value.Item1 > kp.Value.Item1 ? kpSource.Value.Item1 : kp.Value.Item1;
                            var kp2CompareStart = kpSource.Value.Item2 < kp.Value.Item2 ? kpSource.Value.Item2 : kp.Value.Item2;

                            switch (kpSource.Key)
                            {
                                case LinkType.UpStream:
                                    eachTimeLinkWaitKeyPairs[data.Key]["UpStream"] += ((kp1CompareStart - kpSource.Value.Item1).TotalSeconds + (kpSource.Value.Item2 - kp2CompareStart).TotalSeconds);
                                    break;
                                case LinkType.DownStream:
                                    eachTimeLinkWaitKeyPairs[data.Key]["DownStream"] += ((kp1CompareStart - kpSource.Value.Item1).TotalSeconds + (kpSource.Value.Item2 - kp2CompareStart).TotalSeconds);
                                    break;
                            }
                        }
                        //最后一条数据
                        if (kp.Value == kpSource.Value)
                        {
                            switch (kpSource.Key)
                            {
                                case LinkType.UpStream:
                                    eachTimeLinkWaitKeyPairs[data.Key]["UpStream"] += (kp.Value.Item2 - kp.Value.Item1).TotalSeconds;
                                    break;
                                case LinkType.DownStream:
                                    eachTimeLinkWaitKeyPairs[data.Key]["DownStream"] += (kp.Value.Item2 - kp.Value.Item1).TotalSeconds;
                                    break;
                            }
                        }

                        // Posted once for each hour that has segments, so the chart is redrawn
                        // that many times.
                        backWorker.ReportProgress(90);
                        this.BeginInvoke(() => { this.SetStackChart(eachTimeLinkWaitKeyPairs); });
                        backWorker.ReportProgress(100);

                    }
                });
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the hourly buckets, fills them from the wait rows and posts the result to the
        /// chart. Exceptions are logged and shown on the UI thread.
        /// </summary>
        private void LoadDataListAsync(BackgroundWorker backWorker)
        {
            // Working totals keyed by bucket start. This is later copied into
            // eachTimeLinkWaitKeyPairs as seconds.
            var linkWaitKeyPairs = new Dictionary<DateTime, Dictionary<string, TimeSpan>>();
            try
            {
                var selectData = GlobalManager.Instance.FreeSql.Select<LinkWaitEntity>();
                //依时间段统计待机时间
                var upstreamSql = selectData.Where(w => (w.CreationTime >= _predicateTuple.Item1 && w.CreationTime <= _predicateTuple.Item2) && w.WaitStartTime != null && w.WaitEndTime != null && w.LinkType == LinkType.UpStream).ToSql();
                var upstreamLWData = GlobalManager.Instance.FreeSql.Select<LinkWaitEntity>().WithSql(upstreamSql).OrderBy(w => w.CreationTime).ToList<LinkWaitModel>("LinkType,WaitStartTime,WaitEndTime").Distinct(new LinkWaitComparator()).ToList();

                var downstreamSql = GlobalManager.Instance.FreeSql.Select<LinkWaitEntity>().Where(w => (w.CreationTime >= _predicateTuple.Item1 && w.CreationTime <= _predicateTuple.Item2) && w.WaitStartTime != null && w.WaitEndTime != null && w.LinkType == LinkType.DownStream).ToSql();
                var downstreamLWData = GlobalManager.Instance.FreeSql.Select<LinkWaitEntity>().WithSql(downstreamSql).OrderBy(w => w.CreationTime).ToList<LinkWaitModel>("LinkType,WaitStartTime,WaitEndTime").Distinct(new LinkWaitComparator()).ToList();
                    
                backWorker.ReportProgress(10);
                List<LinkWaitModel> errList = new List<LinkWaitModel>();
                // In CreationTime order, a row whose end falls after the next row's start is
                // dropped, and the later row is kept. Example: 10:00–10:30 followed by 10:20–10:40
                // keeps only the second. Each row is checked against its original neighbour.
                for (int i = 0; i < upstreamLWData.Count - 1; i++)
                {
                    if (upstreamLWData[i].WaitEndTime > upstreamLWData[i + 1].WaitStartTime)
                    {
                        errList.Add(upstreamLWData[i]);
                    }
                }
                upstreamLWData.RemoveAll(x => errList.Contains(x));
                errList.Clear();

                // Same pruning for downstream rows.
                for (int i = 0; i < downstreamLWData.Count - 1; i++)
                {
                    if (downstreamLWData[i].WaitEndTime > downstreamLWData[i + 1].WaitStartTime)
                    {
                        errList.Add(downstreamLWData[i]);
                    }
                }
                downstreamLWData.RemoveAll(x => errList.Contains(x));
                errList.Clear();

                var linkWaitList = new List<LinkWaitModel>();
                linkWaitList.AddRange(upstreamLWData);
                linkWaitList.AddRange(downstreamLWData);
                // Merged and sorted by start time. The sweep below depends on this order, so it
                // can move through the list with one forward index.
                linkWaitList = linkWaitList.OrderBy(x => x.WaitStartTime).ToList();


                //集合初始化
                var dtHourStart = new DateTime(_predicateTuple.Item1.Year, _predicateTuple.Item1.Month, _predicateTuple.Item1.Day, _predicateTuple.Item1.Hour, int.Parse(GlobalManager.Instance.DispConfig.Work.Gradation), 0);
                var dtHourEnd = new DateTime(_predicateTuple.Item2.Year, _predicateTuple.Item2.Month, _predicateTuple.Item2.Day, _predicateTuple.Item2.Hour, _predicateTuple.Item2.Minute, 0);
                // Buckets are one hour apart while their start is before Item2 cut to the minute.
                // Example: from 09:30 with Item2 12:45, the buckets are 09:30, 10:30, 11:30 and
                // 12:30.
                while (dtHourStart < dtHourEnd)
                {
                    linkWaitKeyPairs.Add(dtHourStart, new Dictionary<string, TimeSpan> { { "UpStream", TimeSpan.Zero }, { "DownStream", TimeSpan.Zero }, { "Both", TimeSpan.Zero } });

                    dtHourStart = dtHourStart.AddHours(1);
                }

                //数据整理计算待机时间
                var searchIndex = 0;
                // With no rows, every bucket keeps its zero totals and the chart is still drawn.
                if (linkWaitList.Count > 0)
                {
                    // Holds the wait that has ended latest so far, and it carries across buckets.
                    // It starts as the first row, so that row counts in full under its own type.
                    var lastLinkWait = linkWaitList[0];
                    for (int i = 0; i < linkWaitKeyPairs.Count; i++)
                    {
                        var nextLinkWaitListPair = linkWaitKeyPairs.ElementAt(i);
                        // searchIndex is not reset between buckets: each bucket resumes where the
                        // last one stopped.
                        while (searchIndex < linkWaitList.Count)
                        {
                            var nextLinkWait = linkWaitList[searchIndex];
                            // A wait that began before this bucket, such as one that began before
                            // the span, counts from the bucket's key on; one that also ended
                            // before it counts nothing.
                            if (nextLinkWait.WaitStartTime < nextLinkWaitListPair.Key)
                            {
                                // This changes the shared model in linkWaitList itself, so later
                                // passes see the clamped times.
                                nextLinkWait.WaitStartTime = nextLinkWaitListPair.Key;
                                if (nextLinkWait.WaitEndTime < nextLinkWaitListPair.Key) nextLinkWait.WaitEndTime = nextLinkWaitListPair.Key;
                            }

                            // Only waits that start inside [key, key + 1 h) belong to this bucket.
                            if (nextLinkWait.WaitStartTime >= nextLinkWaitListPair.Key && nextLinkWait.WaitStartTime < nextLinkWaitListPair.Key.AddHours(1))
                            {
                                //在1小时内
                                if (nextLinkWait.WaitEndTime <= nextLinkWaitListPair.Key.AddHours(1))
                                {
                                    //单一待机
                                    if (lastLinkWait.LinkType != nextLinkWait.LinkType)
                                    {
                                        // An overlap between the two link types is moved into
                                        // "Both". The previous type gives up the overlap, and the
                                        // current type gets only the time after the previous wait
                                        // ended. Example: UpStream 10:00–10:20 first adds 20 min.
                                        // Then DownStream 10:15–10:30 adds 5 min to Both, takes 5
                                        // min off UpStream (leaving 15) and adds 10 min to
                                        // DownStream, so the three still total 30 min. A wait that
                                        // ends before the previous one goes wholly into Both.
                                        if (nextLinkWait.WaitStartTime < lastLinkWait.WaitEndTime.Value)
                                        {
                                            //有重复待机信息
                                            var overlapTimeSpan = (nextLinkWait.WaitEndTime.Value < lastLinkWait.WaitEndTime.Value ? nextLinkWait.WaitEndTime.Value : lastLinkWait.WaitEndTime.Value) - nextLinkWait.WaitStartTime;
                                            //重复待机时间
                                            nextLinkWaitListPair.Value["Both"] += overlapTimeSpan;
                                            //减掉重复待机时间，否则待机时间被计算2次
                                            nextLinkWaitListPair.Value[lastLinkWait.LinkType.ToString().Replace("Link", "")] -= overlapTimeSpan;
                                            //更新非重复待机时间：当前一个待机时间差当前待机时间的结束时间
                                            if (nextLinkWait.WaitEndTime.Value > lastLinkWait.WaitEndTime.Value) nextLinkWaitListPair.Value[nextLinkWait.LinkType.ToString().Replace("Link", "")] += nextLinkWait.WaitEndTime.Value - lastLinkWait.WaitEndTime.Value;
                                        }
                                        else
                                        {
                                            // The other type's previous wait ended at or before
                                            // this start, so the whole wait counts for this type.
                                            // The enum name, with any "Link" removed, must match a
                                            // key set up at 385, or the indexer throws.
                                            nextLinkWaitListPair.Value[nextLinkWait.LinkType.ToString().Replace("Link", "")] += nextLinkWait.WaitEndTime.Value - nextLinkWait.WaitStartTime;
                                        }
                                    }
                                    else
                                    {
                                        // Same type as the previous wait, so its full length is
                                        // added with no overlap check.
                                        nextLinkWaitListPair.Value[nextLinkWait.LinkType.ToString().Replace("Link", "")] += (nextLinkWait.WaitEndTime.Value - nextLinkWait.WaitStartTime);
                                    }
                                    // The wait that ends last stays "previous", so a later wait of
                                    // the other type is checked against all of it.
                                    if (nextLinkWait.WaitEndTime > lastLinkWait.WaitEndTime) lastLinkWait = nextLinkWait;
                                }
                                else
                                {
                                    //跨时段待机 
                                    var copyBoundaryEndTime = nextLinkWait.WaitEndTime.Value;
                                    //当前入数据小时统计的待机结束时间为小时内结束
                                    var remainderIndex = linkWaitList.FindIndex(searchIndex + 1, w => w.WaitStartTime >= nextLinkWaitListPair.Key.AddHours(1));
                                    // A FindIndex result of -1 means no later wait starts in a
                                    // later bucket, so the remainder is added at the end.
                                    linkWaitList.Insert(remainderIndex < 0 ? linkWaitList.Count : remainderIndex, new LinkWaitModel
                                    {
                                        LinkType = nextLinkWait.LinkType,
                                        WaitStartTime = nextLinkWaitListPair.Key.AddHours(1),
                                        WaitEndTime = copyBoundaryEndTime
                                    });
                                    // A wait that runs past the bucket end is cut at that end, and
                                    // only the part inside this hour is counted. The remainder,
                                    // which starts exactly at the next bucket's key, is inserted
                                    // before the first wait that starts at or after that key. Its start fails this bucket's
                                    // range test, so the sweep breaks and the next bucket picks it
                                    // up, splitting it again if needed. Example: a wait from 10:50
                                    // to 12:10 gives 10 min to 10:00, 60 min to 11:00 and 10 min
                                    // to 12:00. The cut wait is counted on the next pass, through
                                    // the branch above, so its overlaps count as well.
                                    nextLinkWait.WaitEndTime = nextLinkWaitListPair.Key.AddHours(1);
                                    // searchIndex is left as it is, so the same entry, now ending
                                    // at the bucket end, is handled again in this bucket.
                                    // Remainders beyond the last bucket are never reached.
                                    continue;
                                }

                            }
                            else
                            {
                                // This wait starts after the bucket, so the outer loop moves to
                                // the next bucket and searchIndex stays on it.
                                break;
                            }
                            searchIndex += 1;
                        }

                    }
                }

                // The totals are read by position, 0 to 2, in the order UpStream, DownStream, Both
                // in which they were added at 385.
                eachTimeLinkWaitKeyPairs = new Dictionary<string, Dictionary<string, double>>();
                foreach (var linkWaitData in linkWaitKeyPairs)
                {
                    eachTimeLinkWaitKeyPairs.Add(linkWaitData.Key.ToString("yyyyMMddHHmm"), new Dictionary<string, double>() { { "UpStream", linkWaitData.Value.ElementAt(0).Value.TotalSeconds }, { "DownStream", linkWaitData.Value.ElementAt(1).Value.TotalSeconds }, { "Both", linkWaitData.Value.ElementAt(2).Value.TotalSeconds } });
                }
                backWorker.ReportProgress(90);
                // The chart must be drawn on the UI thread. BeginInvoke only posts it and does not
                // wait for it.
                this.BeginInvoke(() => { SetStackChart(eachTimeLinkWaitKeyPairs); });
                backWorker.ReportProgress(100);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
                // This catch runs on the worker thread, so the message box is posted to the UI
                // thread.
                this.BeginInvoke(() => { new Windows.Themes.ThemeMessageBox().Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error); });
            }
        }

        /// <summary>
        /// Rebuilds the whole chart from the bucket totals: one stacked column per bucket, with
        /// series 1 to 3 for UpStream, DownStream and Both. An empty map makes First() throw, which
        /// is logged, and the chart stays cleared.
        /// </summary>
        private void SetStackChart(Dictionary<string, Dictionary<string, double>> eachTimeLinkWaitKeyPairs)
        {
            try
            {
                // 30 px per bucket with a 610 px minimum, the width of the scrolling panel.
                // Example: 48 buckets give 1440 px, which scrolls; 10 buckets give 300, which is
                // raised to 610.
                chartLinkWaitFlow.Width = eachTimeLinkWaitKeyPairs.Count * 30;
                if (chartLinkWaitFlow.Width < 610) chartLinkWaitFlow.Width = 610;
                // Clearing everything first makes a reload replace the old chart instead of adding
                // to it.
                chartLinkWaitFlow.ChartAreas.Clear();
                chartLinkWaitFlow.Series.Clear();
                chartLinkWaitFlow.Legends.Clear();
                chartLinkWaitFlow.Titles.Clear();

                // The localized format gets the first and last bucket keys as its two arguments.
                txtChartLinkWaitFlowTitle.Text = String.Format(GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChart", "txtChartLinkWaitFlowTitle"), eachTimeLinkWaitKeyPairs.First().Key, eachTimeLinkWaitKeyPairs.Last().Key);
                // Centres the title over the 610 px visible panel width, not the chart width.
                txtChartLinkWaitFlowTitle.Location = new System.Drawing.Point((610 - txtChartLinkWaitFlowTitle.Width) / 2, txtChartLinkWaitFlowTitle.Location.Y);
                // Position is given in percent of the chart. The area starts 8 % down, leaving
                // room for the legend docked at the top.
                chartLinkWaitFlow.ChartAreas.Add(new ChartArea()
                {
                    Area3DStyle = new ChartArea3DStyle { Enable3D = true },
                    AxisX = new Axis()
                    {
                        Interval = 1,
                        TitleAlignment = System.Drawing.StringAlignment.Near,

                    },
                    Position = new ElementPosition
                    {
                        Auto = false,
                        X = 0f,
                        Y = 8f,
                        Width = 100f,
                        Height = 92f
                    }
                });
                chartLinkWaitFlow.ChartAreas[0].AxisX.LabelStyle.Angle = 60;

                chartLinkWaitFlow.Legends.Add(new Legend("ColumnLegends")
                {
                    HeaderSeparator = LegendSeparatorStyle.ThickLine,
                    Docking = Docking.Top
                });

                // IsXValueIndexed places points by their order, so the string bucket keys become
                // evenly spaced category labels.
                chartLinkWaitFlow.Series.Add(new Series("AreaSeries1")
                {
                    ChartType = SeriesChartType.StackedColumn,
                    IsValueShownAsLabel = true,
                    IsXValueIndexed = true,
                    Color = System.Drawing.Color.MediumSeaGreen,
                    CustomProperties = "DrawingStyle = Cylinder,ColumnLabelStyle = Outside",
                    LegendText = GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChart", "Legend", "AreaSeries1")
                });
                chartLinkWaitFlow.Series.Add(new Series("AreaSeries2")
                {
                    ChartType = SeriesChartType.StackedColumn,
                    IsValueShownAsLabel = true,
                    IsXValueIndexed = true,
                    Color = System.Drawing.Color.CornflowerBlue,
                    CustomProperties = "DrawingStyle = Cylinder,ColumnLabelStyle = Outside",
                    LegendText = GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChart", "Legend", "AreaSeries2")
                });
                chartLinkWaitFlow.Series.Add(new Series("AreaSeries3")
                {
                    ChartType = SeriesChartType.StackedColumn,
                    IsValueShownAsLabel = true,
                    IsXValueIndexed = true,
                    Color = System.Drawing.Color.Goldenrod,
                    CustomProperties = "DrawingStyle = Cylinder,ColumnLabelStyle = Outside",
                    LegendText = GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", "FrmLinkWaitsChart", "Legend", "AreaSeries3")
                });
                eachTimeLinkWaitKeyPairs.ForEach((keypair) =>
                {
                    chartLinkWaitFlow.Series["AreaSeries1"].Points.AddXY(keypair.Key, keypair.Value["UpStream"]);
                    chartLinkWaitFlow.Series["AreaSeries2"].Points.AddXY(keypair.Key, keypair.Value["DownStream"]);
                    chartLinkWaitFlow.Series["AreaSeries3"].Points.AddXY(keypair.Key, keypair.Value["Both"]);
                    // Zero or negative values keep their points, but their labels are made
                    // invisible so empty segments show no number.
                    if (keypair.Value["UpStream"] <= 0) chartLinkWaitFlow.Series["AreaSeries1"].Points.Last().LabelForeColor = System.Drawing.Color.Transparent;
                    if (keypair.Value["DownStream"] <= 0) chartLinkWaitFlow.Series["AreaSeries2"].Points.Last().LabelForeColor = System.Drawing.Color.Transparent;
                    if (keypair.Value["Both"] <= 0) chartLinkWaitFlow.Series["AreaSeries3"].Points.Last().LabelForeColor = System.Drawing.Color.Transparent;
                });
                // Colours that follow the current theme are applied after the elements exist,
                // because the Clear calls above removed the earlier ones.
                chartLinkWaitFlow.Legends[0].ForeColor = Windows.Theme.CurrentTheme.FormForeColor;
                chartLinkWaitFlow.Legends[0].BackColor = System.Drawing.Color.Transparent;
                chartLinkWaitFlow.ChartAreas[0].AxisX.TitleForeColor = Windows.Theme.CurrentTheme.FormForeColor;
                chartLinkWaitFlow.ChartAreas[0].AxisX.LabelStyle.ForeColor = Windows.Theme.CurrentTheme.FormForeColor;
                chartLinkWaitFlow.ChartAreas[0].AxisY.LabelStyle.ForeColor = Windows.Theme.CurrentTheme.FormForeColor;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Marks the window as no longer visible and frees the shared gate, so another instance can
        /// start a load even if this worker is still running.
        /// </summary>
        private void FrmLinkWaitsChart_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                this.bwLinkWait.CancelAsync();
                FrmLinkWaitsChart.IsVisible = false;
                IsComplete = true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message + Environment.NewLine + ex.StackTrace);
                _logger?.LogError(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container and then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The progress bar sits on top of the chart inside an auto-scrolling
        /// panel. The worker reports progress and is wired to DoWork, ProgressChanged and
        /// RunWorkerCompleted, and the form is wired to Load and FormClosing.
        /// </summary>
        private void InitializeComponent()
        {
            this.chartLinkWaitFlow = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.pbLinkWait = new System.Windows.Forms.ProgressBar();
            this.bwLinkWait = new System.ComponentModel.BackgroundWorker();
            this.panelChart = new System.Windows.Forms.Panel();
            this.txtChartLinkWaitFlowTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.chartLinkWaitFlow)).BeginInit();
            this.panelChart.SuspendLayout();
            this.SuspendLayout();
            // 
            // chartLinkWaitFlow
            // 
            this.chartLinkWaitFlow.Location = new System.Drawing.Point(0, 0);
            this.chartLinkWaitFlow.Name = "chartLinkWaitFlow";
            this.chartLinkWaitFlow.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Pastel;
            this.chartLinkWaitFlow.Size = new System.Drawing.Size(680, 347);
            this.chartLinkWaitFlow.TabIndex = 4;
            this.chartLinkWaitFlow.Text = "chart1";
            // 
            // pbLinkWait
            // 
            this.pbLinkWait.BackColor = System.Drawing.Color.White;
            this.pbLinkWait.Location = new System.Drawing.Point(273, 327);
            this.pbLinkWait.Margin = new System.Windows.Forms.Padding(0);
            this.pbLinkWait.Name = "pbLinkWait";
            this.pbLinkWait.Size = new System.Drawing.Size(340, 20);
            this.pbLinkWait.TabIndex = 5;
            this.pbLinkWait.Value = 5;
            // 
            // bwLinkWait
            // 
            this.bwLinkWait.WorkerReportsProgress = true;
            this.bwLinkWait.WorkerSupportsCancellation = true;
            this.bwLinkWait.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwLinkWait_DoWork);
            this.bwLinkWait.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bwLinkWait_ProgressChanged);
            this.bwLinkWait.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwLinkWait_RunWorkerCompleted);
            // 
            // panelChart
            // 
            this.panelChart.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelChart.AutoScroll = true;
            this.panelChart.Controls.Add(this.pbLinkWait);
            this.panelChart.Controls.Add(this.chartLinkWaitFlow);
            this.panelChart.Location = new System.Drawing.Point(12, 34);
            this.panelChart.Name = "panelChart";
            this.panelChart.Size = new System.Drawing.Size(610, 365);
            this.panelChart.TabIndex = 6;
            // 
            // txtChartLinkWaitFlowTitle
            // 
            this.txtChartLinkWaitFlowTitle.AutoSize = true;
            this.txtChartLinkWaitFlowTitle.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtChartLinkWaitFlowTitle.Location = new System.Drawing.Point(281, 9);
            this.txtChartLinkWaitFlowTitle.Name = "txtChartLinkWaitFlowTitle";
            this.txtChartLinkWaitFlowTitle.Size = new System.Drawing.Size(59, 22);
            this.txtChartLinkWaitFlowTitle.TabIndex = 7;
            this.txtChartLinkWaitFlowTitle.Text = "label1";
            // 
            // FrmLinkWaitsChart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(634, 411);
            this.Controls.Add(this.txtChartLinkWaitFlowTitle);
            this.Controls.Add(this.panelChart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FrmLinkWaitsChart";
            this.Text = "待机统计";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmLinkWaitsChart_FormClosing);
            this.Load += new System.EventHandler(this.FrmLinkWaitsChart_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chartLinkWaitFlow)).EndInit();
            this.panelChart.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataVisualization.Charting.Chart chartLinkWaitFlow;
        private System.Windows.Forms.ProgressBar pbLinkWait;
        /// <summary>
        /// Runs LoadDataListAsync off the UI thread. Only one run may be active at a time, as
        /// IsComplete enforces.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bwLinkWait;
        private System.Windows.Forms.Panel panelChart;
        private System.Windows.Forms.Label txtChartLinkWaitFlowTitle;
    }
}
