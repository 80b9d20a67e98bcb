/*
 * Shows one day's link-wait records as an hourly column chart: upstream (current link) waits go in
 * Series1 and downstream (pre link) waits in Series2. Each day is split into a day shift and a
 * night shift that runs into the next morning. The load handler and each date control disable the
 * date controls, run LoadDataAsync, and re-enable the controls when it ends, whatever the outcome.
 * LoadDataAsync builds both shift windows from the picker date and the configured work times,
 * calls LinkWaitDataTransform for each off the UI thread, and posts the chart and summary label
 * updates back through BeginInvoke. LinkWaitDataTransform queries the records, drops records that
 * overlap their successor, and sums wait time into hourly buckets, splitting waits that cross an
 * hour boundary.
 */
#region

using Garretor.Dispenser.Comparator.LinkWait;
using Garretor.Dispenser.Entities.LinkWaits;
using Garretor.Dispenser.Enums;
using Garretor.Dispenser.Managers.LinkWaits;
using Garretor.Internationalization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms.DataVisualization.Charting;
using Garretor.Dispenser.UI.UserControls.LinkWaits;
using Garretor.Windows;
using Garretor.Logging;
using Color = System.Drawing.Color;

#endregion

namespace Garretor.Dispenser.UI.Forms.LinkWaits;

/// <summary>
///     待机记录。
/// </summary>
public partial class FrmLinkWaitsChartForTALVEDEX : ThemeForm
{
    private ILogger _logger = LoggerFactory.Instance.CreateLogger<UcLinkWait>();

    private readonly ILinkWaitManager _linkWaitManager = GlobalManager.Instance.GetManager<ILinkWaitManager>("LinkWaitManager");

    /// <summary>
    /// Both colors come from the constructor and are applied only once, by DrawChartStyle in the
    /// Load handler; being readonly, they cannot be changed after construction.
    /// </summary>
    private readonly Color ChartBackColor;

    private readonly Color ChartForeColor;

    #region

    public FrmLinkWaitsChartForTALVEDEX(Color foreColor, Color backColor)
    {
        // This must run first, because the title lookups below find the designer-created titles by
        // name, and the designer names them Title2 and Title3, not title1 and title2.
        InitializeComponent();

        // The colors are only stored here; the controls are not colored until the Load handler
        // calls DrawChartStyle.
        ChartForeColor = foreColor;
        ChartBackColor = backColor;

        // Localized text replaces the designer text for the caption, the today button and both
        // chart titles; each key is the form name plus a control or title name.
        Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", nameof(FrmLinkWaitsChartForTALVEDEX), "Title");
        btnToday.Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", nameof(FrmLinkWaitsChartForTALVEDEX), nameof(btnToday));
        chartLinkWaitColumn.Titles["Title2"].Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", nameof(FrmLinkWaitsChartForTALVEDEX), "chartLinkWaitColumnTitle2");
        chartLinkWaitColumn.Titles["Title3"].Text = GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", nameof(FrmLinkWaitsChartForTALVEDEX), "chartLinkWaitColumnTitle3");

    }

    #endregion

    #region

    /// <summary>
    ///     调整图标显示样式。
    /// </summary>
    /// <param name="foreColor">字体颜色。</param>
    /// <param name="backColor">背景颜色。</param>
    private void DrawChartStyle(Color foreColor, Color backColor)
    {
        // The panel color is the one background everything shares: the labels copy it, and the
        // chart and its area are made transparent below so the panel shows through.
        panelMain.BackColor = backColor;
        txtTitle.BackColor = panelMain.BackColor;
        // Upstream text is LightSkyBlue and downstream text IndianRed, matching the Series1 and
        // Series2 column colors set in the designer.
        txtTitle.ForeColor = Color.LightSkyBlue;
        txtUpStream.BackColor = panelMain.BackColor;
        txtUpStream.ForeColor = Color.LightSkyBlue;
        txtDownStream.BackColor = panelMain.BackColor;
        txtDownStream.ForeColor = Color.IndianRed;
        txtReserve.BackColor = panelMain.BackColor;

        chartLinkWaitColumn.BackColor = Color.Transparent;
        chartLinkWaitColumn.ChartAreas[0].BackColor = Color.Transparent;
        chartLinkWaitColumn.Titles[0].ForeColor = foreColor;
        chartLinkWaitColumn.Titles[1].ForeColor = foreColor;
        // Interval 1 gives every hourly bucket its own X label; the labels are strings such as
        // 08:30, turned 90 degrees so they fit.
        chartLinkWaitColumn.ChartAreas[0].AxisX.Interval = 1;
        chartLinkWaitColumn.ChartAreas[0].AxisX.LabelStyle.Angle = 90;
        chartLinkWaitColumn.ChartAreas[0].AxisX.IsMarginVisible = false;
        chartLinkWaitColumn.ChartAreas[0].AxisX.TitleForeColor = foreColor;
        chartLinkWaitColumn.ChartAreas[0].AxisX.LabelStyle.ForeColor = foreColor;
        chartLinkWaitColumn.ChartAreas[0].AxisX.LineColor = Color.IndianRed;

        // The Y values are times measured in days, so the range 0 to one hour is 0 to 1/24, about
        // 0.0417, with a tick every 5 minutes labeled by its minute part.
        chartLinkWaitColumn.ChartAreas[0].AxisY.Interval = 5;
        chartLinkWaitColumn.ChartAreas[0].AxisY.IntervalType = DateTimeIntervalType.Minutes;
        chartLinkWaitColumn.ChartAreas[0].AxisY.LabelStyle.Format = "mm";
        chartLinkWaitColumn.ChartAreas[0].AxisY.Maximum = new TimeSpan(1, 0, 0).TotalDays;
        chartLinkWaitColumn.ChartAreas[0].AxisY.Minimum = TimeSpan.Zero.TotalDays;
        chartLinkWaitColumn.ChartAreas[0].AxisY.IsMarginVisible = false;
        chartLinkWaitColumn.ChartAreas[0].AxisY.TitleForeColor = foreColor;
        chartLinkWaitColumn.ChartAreas[0].AxisY.LabelStyle.ForeColor = foreColor;
        chartLinkWaitColumn.ChartAreas[0].AxisY.LineColor = Color.IndianRed;

        // Column value labels use the series' mm:ss format and are turned to run along the
        // columns.
        chartLinkWaitColumn.Series[0].LabelAngle = -90;
        chartLinkWaitColumn.Series[1].LabelAngle = -90;
        chartLinkWaitColumn.Series[0].LabelForeColor = foreColor;
        chartLinkWaitColumn.Series[1].LabelForeColor = foreColor;
    }

    /// <summary>
    ///     页面加载时执行的动作。
    /// </summary>
    /// <param name="sender">对象。</param>
    /// <param name="e">事件。</param>
    private void FrmLinkWaitsChartForTALVEDEX_Load(object sender, EventArgs e)
    {
        // The colors stored by the constructor are applied here, once the form is loading.
        DrawChartStyle(ChartForeColor, ChartBackColor);
        // BeginInvoke queues the disabling on the UI message queue instead of running it inline,
        // so it takes effect after this handler returns, while the load below has already started.
        BeginInvoke(new Action(() =>
                               {
                                   btnPageUp.Enabled = false;
                                   btnPageDown.Enabled = false;
                                   btnToday.Enabled = false;
                                   dtDate.Enabled = false;
                               }));
        // The continuation runs after the load task ends, faulted or not, on a thread-pool thread,
        // so it marshals the re-enabling back with BeginInvoke. The same disable, load and
        // re-enable sequence is repeated in every date handler.
        LoadDataAsync()
            .ContinueWith(task =>
                          {
                              return BeginInvoke(new Action(() =>
                                                            {
                                                                btnPageUp.Enabled = true;
                                                                btnPageDown.Enabled = true;
                                                                btnToday.Enabled = true;
                                                                dtDate.Enabled = true;
                                                            }));
                          });
    }

    /// <summary>
    ///     异步加载数据。
    /// </summary>
    /// <returns>异步任务。</returns>
    private async Task LoadDataAsync()
    {
        // The bar is shown through the message queue and hidden by the final continuation; when a
        // chart update is posted, it is queued before the hide, so the bar goes away after the new
        // points are drawn.
        BeginInvoke(new Action(() => pbLoading.Visible = true));
        // Task.Run given a lambda that returns a Task hands back the unwrapped task, so the await
        // ends when the lambda returns. Every path, the catch included, returns
        // Task.CompletedTask, so this work does not make the await throw.
        await Task.Run(() =>
                       {
                           try
                           {
                               // Each window bound is the picker's date joined to a configured
                               // time of day and parsed back into a DateTime. If any of the four
                               // parses fails, the method stops, nothing is posted, and the chart
                               // keeps its previous points.
                               if (!DateTime.TryParse($"{dtDate.Value:yyyy-MM-dd} {GlobalManager.Instance.DispConfig.Work.DayWork.StartTime:hh:mm}", out var expressionStartTime))
                               {
                                   return Task.CompletedTask;
                               }

                               if (!DateTime.TryParse($"{dtDate.Value:yyyy-MM-dd} {GlobalManager.Instance.DispConfig.Work.DayWork.EndTime:hh:mm}", out var expressionEndTime))
                               {
                                   return Task.CompletedTask;
                               }

                               if (!DateTime.TryParse($"{dtDate.Value:yyyy-MM-dd} {GlobalManager.Instance.DispConfig.Work.NightWork.StartTime:hh:mm}", out var nightExpressionStartTime))
                               {
                                   return Task.CompletedTask;
                               }

                               // The night shift ends on the following day: for a picker date of
                               // the 5th with night times 20:00 and 08:00, the window runs from
                               // the 5th 20:00 to the 6th 08:00.
                               if (!DateTime.TryParse($"{dtDate.Value.AddDays(1):yyyy-MM-dd} {GlobalManager.Instance.DispConfig.Work.NightWork.EndTime:hh:mm}", out var nightExpressionEndTime))
                               {
                                   return Task.CompletedTask;
                               }

                               // Both transforms, including their database queries, run on this
                               // background thread; only their results reach the UI thread,
                               // through the BeginInvoke below.
                               var dayLinkWaitDatas = LinkWaitDataTransform(expressionStartTime, expressionEndTime, out var dayLinkWaitTotalTimes);
                               var nightLinkWaitDatas = LinkWaitDataTransform(nightExpressionStartTime, nightExpressionEndTime, out var nightLinkWaitTotalTimes);

                               BeginInvoke(new Action(() =>
                                                      {
                                                          // Old points are cleared first because AddXY
                                                          // appends; without this, a date change would stack
                                                          // the new day after the old one.
                                                          chartLinkWaitColumn.Series.ForEach(series => series.Points.Clear());

                                                          // The format gets three values: the day plus night
                                                          // total, then the day total, then the night total.
                                                          // Item1 of each tuple is the upstream total and
                                                          // Item2 the downstream total, and the hh\:mm\:ss
                                                          // pattern prints the hours component of the
                                                          // TimeSpan.
                                                          txtUpStream.Text = string.Format(GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", nameof(FrmLinkWaitsChartForTALVEDEX), nameof(txtUpStream)), ((dayLinkWaitTotalTimes.Item1 + nightLinkWaitTotalTimes.Item1).ToString(@"hh\:mm\:ss")), dayLinkWaitTotalTimes.Item1.ToString(@"hh\:mm\:ss"), nightLinkWaitTotalTimes.Item1.ToString(@"hh\:mm\:ss"));
                                                          txtDownStream.Text = string.Format(GlobalInternationalizationManager.Language.Get("garretor.dispenser.linkwaits", nameof(FrmLinkWaitsChartForTALVEDEX), nameof(txtDownStream)), ((dayLinkWaitTotalTimes.Item2 + nightLinkWaitTotalTimes.Item2).ToString(@"hh\:mm\:ss")), dayLinkWaitTotalTimes.Item2.ToString(@"hh\:mm\:ss"), nightLinkWaitTotalTimes.Item2.ToString(@"hh\:mm\:ss"));

                                                          // 白班
                                                          foreach (var daydata in dayLinkWaitDatas)
                                                          {
                                                              // Each bucket's inner dictionary is filled with
                                                              // UpStream first and DownStream second, and index i
                                                              // selects Series{i+1}, so upstream goes to Series1
                                                              // and downstream to Series2. Every bucket yields one
                                                              // point in each series, labeled on X by its start
                                                              // time.
                                                              for (var i = 0; i < daydata.Value.Count; i++)
                                                              {
                                                                  var item = daydata.Value.ElementAt(i);
                                                                  // Y is TotalDays because the series holds Time
                                                                  // values, where one day is 1.0; 30 minutes becomes
                                                                  // about 0.0208.
                                                                  chartLinkWaitColumn.Series[$@"Series{i + 1}"].Points.AddXY(daydata.Key.ToString("HH:mm"), item.Value.TotalDays);
                                                                  // A bucket with no wait still gets a point, so the
                                                                  // two series stay aligned hour by hour, but its
                                                                  // label is made transparent so no 00:00 text shows.
                                                                  if (item.Value <= TimeSpan.Zero) chartLinkWaitColumn.Series[$@"Series{i + 1}"].Points.Last().LabelForeColor = Color.Transparent;
                                                              }
                                                          }

                                                          // 夜班
                                                          foreach (var nightdata in nightLinkWaitDatas)
                                                          {
                                                              // Night buckets are appended after the day buckets
                                                              // in the same way, so the X axis reads day shift
                                                              // first, then night shift.
                                                              for (var i = 0; i < nightdata.Value.Count; i++)
                                                              {
                                                                  var item = nightdata.Value.ElementAt(i);
                                                                  chartLinkWaitColumn.Series[$@"Series{i + 1}"].Points.AddXY(nightdata.Key.ToString("HH:mm"), item.Value.TotalDays);
                                                                  if (item.Value <= TimeSpan.Zero) chartLinkWaitColumn.Series[$@"Series{i + 1}"].Points.Last().LabelForeColor = Color.Transparent;
                                                              }
                                                          }
                                                      }));
                               return Task.CompletedTask;
                           }
                           catch
                           {
                               // Any exception in this block is swallowed; the continuation below
                               // still hides the progress bar, and the caller's continuation still
                               // re-enables the controls.
                               return Task.CompletedTask;
                           }
                       })
            .ContinueWith(task =>
                          {
                              BeginInvoke(new Action(() => { pbLoading.Visible = false; }));
                          });
    }

    /// <summary>
    ///     审查LinkWait数据是否占时过长。
    /// </summary>
    /// <param name="expressionStartTime">开始时间。</param>
    /// <param name="expressionEndTime">结束时间。</param>
    /// <param name="totalTimes">按照服务器监控是否待机统计的上下游等待时间。</param>
    private Dictionary<DateTime, Dictionary<string, TimeSpan>> LinkWaitDataTransform(DateTime expressionStartTime, DateTime expressionEndTime, out Tuple<TimeSpan, TimeSpan> totalTimes)
    {
        // These are the whole-window totals, one per direction, returned through totalTimes:
        // upstream from CurrentLinkWait records, downstream from PreLinkWait records.
        var upStreamTotalTimes = TimeSpan.Zero;
        var downStreamTotalTimes = TimeSpan.Zero;
        // Keys are the hourly bucket starts, and each value maps UpStream and DownStream to the
        // wait time inside that hour. If anything throws, the caller gets what was built so far:
        // an empty dictionary and zero totals when the query itself fails.
        Dictionary<DateTime, Dictionary<string, TimeSpan>> result = [];
        try
        {
            // Only records created inside the window, both bounds inclusive, with both wait times
            // set are selected, which lets the code below use WaitEndTime.Value. A wait that
            // started before the window is still included when its record was created inside it.
            var currentLinkWaitSql = GlobalManager.Instance
                                                  .FreeSql.Select<LinkWaitEntity>()
                                                  .Where(w => w.CreationTime >= expressionStartTime && w.CreationTime <= expressionEndTime && w.WaitStartTime != null && w.WaitEndTime != null && w.LinkType == LinkType.CurrentLinkWait)
                                                  .ToSql();

            // The filtered SQL becomes the source of a second select, ordered by creation time,
            // mapped to LinkWaitModel with the listed fields, and passed through
            // LinkWaitComparator before becoming the list that the bucketing below edits in place.
            var currentLinkWaits = GlobalManager.Instance.FreeSql.Select<LinkWaitEntity>()
                                                .WithSql(currentLinkWaitSql)
                                                .OrderBy(w => w.CreationTime)
                                                .ToList<LinkWaitModel>("LinkType,WaitStartTime,WaitEndTime")
                                                .Distinct(new LinkWaitComparator())
                                                .ToList();

            // This is the same query for PreLinkWait records, which feed the DownStream values.
            var preLinkWaitSql = GlobalManager.Instance
                                              .FreeSql.Select<LinkWaitEntity>()
                                              .Where(w => w.CreationTime >= expressionStartTime && w.CreationTime <= expressionEndTime && w.WaitStartTime != null && w.WaitEndTime != null && w.LinkType == LinkType.PreLinkWait)
                                              .ToSql();

            var preLinkWaits = GlobalManager.Instance.FreeSql.Select<LinkWaitEntity>()
                                            .WithSql(preLinkWaitSql)
                                            .OrderBy(w => w.CreationTime)
                                            .ToList<LinkWaitModel>("LinkType,WaitStartTime,WaitEndTime")
                                            .Distinct(new LinkWaitComparator())
                                            .ToList();


            var errList = new List<LinkWaitModel>();
            // 在绘图之前先对数据进行审查。

            // 当前联机等待
            for (var i = 0; i < currentLinkWaits.Count - 1; i++)
            {
                // Only neighbors are compared: when a record ends after the next one starts, the
                // earlier one is dropped. For 10:00 to 10:20 followed by 10:15 to 10:30, the first
                // goes and the second stays.
                if (currentLinkWaits[i].WaitEndTime > currentLinkWaits[i + 1].WaitStartTime)
                {
                    errList.Add(currentLinkWaits[i]);
                }
            }

            // Removal waits until the scan is done so the indexes stay valid while comparing;
            // errList is then cleared so the pre-link check can reuse it.
            currentLinkWaits.RemoveAll(x => errList.Contains(x));
            errList.Clear();

            // 前段联机等待
            for (var i = 0; i < preLinkWaits.Count - 1; i++)
            {
                if (preLinkWaits[i].WaitEndTime > preLinkWaits[i + 1].WaitStartTime)
                {
                    errList.Add(preLinkWaits[i]);
                }
            }

            preLinkWaits.RemoveAll(x => errList.Contains(x));
            errList.Clear();

            // 组装数据。
            var start = new DateTime(expressionStartTime.Year, expressionStartTime.Month, expressionStartTime.Day, expressionStartTime.Hour, expressionStartTime.Minute, 0);
            var end = new DateTime(expressionEndTime.Year, expressionEndTime.Month, expressionEndTime.Day, expressionEndTime.Hour, expressionEndTime.Minute, 0); // 分钟对齐。
            // There is one bucket per hour from the window start while start is before end, so
            // 08:30 to 20:30 gives twelve buckets, 08:30 through 19:30. A window of 08:30 to 20:00
            // still gets a last bucket at 19:30 that reaches 20:30, and a start at or after the
            // end gives no buckets.
            for (; start < end; start = start.AddHours(1)) // 按小时遍历
            {
                result.Add(start, new Dictionary<string, TimeSpan>
                                  {
                                      // 上游
                                      { "UpStream", TimeSpan.Zero },
                                      // 下游
                                      { "DownStream", TimeSpan.Zero }
                                  });
            }

            // i1 and j carry over from hour to hour, so each list is swept once, in step with the
            // buckets. A pointer moves on only while the record it points at starts inside the
            // current hour. The lists must therefore be in start-time order. A record that starts
            // before the hour is first cut to start at it.
            var i1 = 0;
            var j = 0;
            // Buckets are read by position, in the ascending order they were added. item.Value is
            // the same inner dictionary stored in result, so the += below updates result directly.
            for (var i = 0; i < result.Count; i++)
            {
                var item = result.ElementAt(i);

                // i1 当前联机等待衍生数量
                while (i1 < currentLinkWaits.Count)
                {
                    var linkWaitModel = currentLinkWaits[i1];
                    // A wait that began before this hour, such as one that began before the shift,
                    // counts from the hour on; one that also ended before it counts nothing.
                    if (linkWaitModel.WaitStartTime < item.Key)
                    {
                        linkWaitModel.WaitStartTime = item.Key;
                        if (linkWaitModel.WaitEndTime < item.Key) linkWaitModel.WaitEndTime = item.Key;
                    }
                    // After the cut above, the record counts toward this bucket only if it starts
                    // before the next hour; otherwise it belongs to a later bucket, and the loop
                    // stops without moving i1.
                    if (linkWaitModel.WaitStartTime >= item.Key && linkWaitModel.WaitStartTime < item.Key.AddHours(1))
                    {
                        // 当前item值区段内
                        if (linkWaitModel.WaitEndTime != null && linkWaitModel.WaitEndTime <= item.Key.AddHours(1))
                        {
                            // 结束时间在item值区段内的情况。
                            item.Value["UpStream"] += linkWaitModel.WaitEndTime.Value - linkWaitModel.WaitStartTime;
                        }
                        else
                        {
                            // 如果超出下一个小时的长度，截取并创建新的对象，更新列表。
                            var waitEndTime = linkWaitModel.WaitEndTime.Value;
                            // A wait that runs past the hour is split: the tail is inserted right
                            // after it and the head is cut at the boundary. For a bucket at 09:00
                            // and a wait from 09:50 to 10:10, this bucket gets 10 minutes, and the
                            // new 10:00 to 10:10 record at i1+1 makes this loop break, so the
                            // 10:00 bucket counts it. A wait of several hours is split again in
                            // each bucket it crosses.
                            currentLinkWaits.Insert(i1 + 1,
                                                    new LinkWaitModel
                                                    {
                                                        LinkType = LinkType.CurrentLinkWait,
                                                        WaitStartTime = item.Key.AddHours(1),
                                                        WaitEndTime = waitEndTime
                                                    });
                            linkWaitModel.WaitEndTime = item.Key.AddHours(1);
                            item.Value["UpStream"] += linkWaitModel.WaitEndTime.Value - linkWaitModel.WaitStartTime;
                        }
                    }
                    else
                    {
                        upStreamTotalTimes += item.Value["UpStream"]; // 当前item值区段内的时间累积。
                        break;
                    }

                    i1++;
                }

                // When the list ran out instead of the loop breaking, the hour's sum is added
                // here. The two additions exclude each other, so every bucket enters
                // upStreamTotalTimes exactly once, including buckets reached after the list is
                // empty.
                if (i1 >= currentLinkWaits.Count) upStreamTotalTimes += item.Value["UpStream"];

                // j 前段联机等待衍生数量
                while (j < preLinkWaits.Count)
                {
                    // The downstream sweep repeats the upstream one with j, preLinkWaits and the
                    // DownStream key, so a change to one loop usually needs the same change in the
                    // other.
                    var linkWaitModel = preLinkWaits[j];
                    // A wait that began before this hour, such as one that began before the shift,
                    // counts from the hour on; one that also ended before it counts nothing.
                    if (linkWaitModel.WaitStartTime < item.Key)
                    {
                        linkWaitModel.WaitStartTime = item.Key;
                        if (linkWaitModel.WaitEndTime < item.Key) linkWaitModel.WaitEndTime = item.Key;
                    }
                    if (linkWaitModel.WaitStartTime >= item.Key && linkWaitModel.WaitStartTime < item.Key.AddHours(1))
                    {
                        // 当前item值区段内
                        if (linkWaitModel.WaitEndTime <= item.Key.AddHours(1))
                        {
                            // 结束时间在item值区段内的情况。
                            item.Value["DownStream"] += linkWaitModel.WaitEndTime.Value - linkWaitModel.WaitStartTime;
                        }
                        else
                        {
                            // 如果超出下一个小时的长度，截取并创建新的对象，更新列表。
                            var waitEndTime = linkWaitModel.WaitEndTime.Value;
                            // The split works as in the upstream loop, and the tail keeps the
                            // PreLinkWait type.
                            preLinkWaits.Insert(j + 1,
                                                new LinkWaitModel
                                                {
                                                    LinkType = LinkType.PreLinkWait,
                                                    WaitStartTime = item.Key.AddHours(1),
                                                    WaitEndTime = waitEndTime
                                                });
                            linkWaitModel.WaitEndTime = item.Key.AddHours(1);
                            item.Value["DownStream"] += linkWaitModel.WaitEndTime.Value - linkWaitModel.WaitStartTime;
                        }
                    }
                    else
                    {
                        downStreamTotalTimes += item.Value["DownStream"]; // 当前item值区段内的时间累积。
                        break;
                    }

                    j++;
                }

                // As upstream, this and the addition before the break exclude each other, so each
                // bucket's DownStream value is added to the total once.
                if (j >= preLinkWaits.Count) downStreamTotalTimes += item.Value["DownStream"];
            }
        }
        catch
        {
            // ignored
        }

        // totalTimes is set after the catch, so the caller gets the sums built so far even when
        // the try failed.
        totalTimes = Tuple.Create(upStreamTotalTimes, downStreamTotalTimes);
        return result;
    }

    /// <summary>
    ///     点击上一天按钮所触发的事件。
    /// </summary>
    /// <param name="sender">对象。</param>
    /// <param name="e">事件源。</param>
    private void btnPageUp_Click(object sender, EventArgs e)
    {
        // Setting Value in code does not raise CloseUp, the only date event this form handles, so
        // this handler starts the single reload itself.
        dtDate.Value = dtDate.Value.AddDays(-1);
        BeginInvoke(new Action(() =>
                               {
                                   btnPageUp.Enabled = false;
                                   btnPageDown.Enabled = false;
                                   btnToday.Enabled = false;
                                   dtDate.Enabled = false;
                               }));
        LoadDataAsync()
            .ContinueWith(task =>
                          {
                              return BeginInvoke(new Action(() =>
                                                            {
                                                                btnPageUp.Enabled = true;
                                                                btnPageDown.Enabled = true;
                                                                btnToday.Enabled = true;
                                                                dtDate.Enabled = true;
                                                            }));
                          });
    }

    /// <summary>
    ///     点击下一天按钮所触发的事件。
    /// </summary>
    /// <param name="sender">对象。</param>
    /// <param name="e">事件源。</param>
    private void btnPageDown_Click(object sender, EventArgs e)
    {
        // The date moves one day later, followed by the same disable, load and re-enable sequence
        // as the previous-day handler.
        dtDate.Value = dtDate.Value.AddDays(1);
        BeginInvoke(new Action(() =>
                               {
                                   btnPageUp.Enabled = false;
                                   btnPageDown.Enabled = false;
                                   btnToday.Enabled = false;
                                   dtDate.Enabled = false;
                               }));
        LoadDataAsync()
            .ContinueWith(task =>
                          {
                              return BeginInvoke(new Action(() =>
                                                            {
                                                                btnPageUp.Enabled = true;
                                                                btnPageDown.Enabled = true;
                                                                btnToday.Enabled = true;
                                                                dtDate.Enabled = true;
                                                            }));
                          });
    }

    /// <summary>
    ///     点击今天按钮所触发的事件。
    /// </summary>
    /// <param name="sender">对象。</param>
    /// <param name="e">事件源。</param>
    private void btnToday_Click(object sender, EventArgs e)
    {
        // The date jumps to today at midnight; only the date part is used when the shift windows
        // are built.
        dtDate.Value = DateTime.Today;
        BeginInvoke(new Action(() =>
                               {
                                   btnPageUp.Enabled = false;
                                   btnPageDown.Enabled = false;
                                   btnToday.Enabled = false;
                                   dtDate.Enabled = false;
                               }));
        LoadDataAsync()
            .ContinueWith(task =>
                          {
                              return BeginInvoke(new Action(() =>
                                                            {
                                                                btnPageUp.Enabled = true;
                                                                btnPageDown.Enabled = true;
                                                                btnToday.Enabled = true;
                                                                dtDate.Enabled = true;
                                                            }));
                          });
    }


    /// <summary>
    /// This runs whenever the drop-down calendar closes, even if the same date is picked again. A
    /// date changed without opening the drop-down does not reload, since no other date event is
    /// handled.
    /// </summary>
    private void dtDate_CloseUp(object sender, EventArgs e)
    {
        BeginInvoke(new Action(() =>
                               {
                                   btnPageUp.Enabled = false;
                                   btnPageDown.Enabled = false;
                                   btnToday.Enabled = false;
                                   dtDate.Enabled = false;
                               }));
        LoadDataAsync()
            .ContinueWith(task =>
                          {
                              return BeginInvoke(new Action(() =>
                                                            {
                                                                btnPageUp.Enabled = true;
                                                                btnPageDown.Enabled = true;
                                                                btnToday.Enabled = true;
                                                                dtDate.Enabled = true;
                                                            }));
                          });
    }

    #endregion
}
