/*
 * Converts between chart positions, dates, bar counts and grid spacing. Positions come in two
 * units, both measured from reasonLength. The first is hours, where a month counts as 522. The
 * second is bar counts of a Period. Outside months, each full seven days counts as five, and the
 * other two days are skipped. ShowPane and ResolveAddin give one bar's length, and SearchStream
 * turns hours or bar counts into a date. PublishProject goes back from a date, although its month
 * branch counts from January 2001. ReduceAssistant chains hours to a date and then to a bar index,
 * and the InsertDatabase overloads pick axis steps from data and pixel spans.
 */
using System;
using GarsaVik.Client.Contracts.Chart.Series;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.ViewModel.Chart;
using Rectangle = System.Windows.Rect;
using Size = System.Windows.Size;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Client.Chart.ViewModel.Scales;

namespace Client.Chart
{
    /// <summary>
    /// 像素与距离的转换.
    /// </summary>
    internal static class ChartScaleConverter
    {
        /// <summary>
        /// 转换系数.
        /// </summary>
        private const double versionList = 3600d;

        /// <summary>
        /// 转换系数.
        /// </summary>
        private const double previousOutput = 522.0;

        /// <summary>
        /// Y轴硬间隔.
        /// </summary>
        private const int logDisposed = 75;

        /// <summary>
        /// 横坐标硬间隔.
        /// </summary>
        private const int @lock = 120;

        /// <summary>
        /// Y轴硬间隔.
        /// </summary>
        private const int childLog = 40;

        /// <summary>
        /// 横坐标硬间隔.
        /// </summary>
        private const int rootCaption = 100;

        /// <summary>
        /// 硬间隔.
        /// </summary>
        internal const int messageToken = 2;

        /// <summary>
        /// 起始日期.
        /// </summary>
        internal static readonly DateTime reasonLength = GarsaVik.Model.Client.MarketData.Period.BaseTime;

        #region 计算方法.

        /// <summary>
        /// 获取周期表示的时间.
        /// </summary>
        /// <param name="versionList">周期.</param>
        /// <returns>小时数.</returns>
        internal static double ShowPane(GarsaVik.Model.Client.MarketData.Period versionList)
        {
            // Month bars count as previousOutput (522) hours each, so Count 3 gives 1566.
            // SearchStream divides by this same unit and PublishProject multiplies by it.
            if (versionList.Type == PeriodType.Month)
            {
                return previousOutput * versionList.Count;
            }

            // A week bar is five days of 24 hours, so Count 2 gives 240. Every other type falls
            // through to ToMinutes() / 60, so 90 minutes gives 1.5.
            if (versionList.Type == PeriodType.Week)
            {
                return 5 * versionList.Count * 24;
            }

            return versionList.ToMinutes() / 60.0;
        }

        /// <summary>
        /// 获取周期表示的时间.
        /// </summary>
        /// <param name="versionList">周期.</param>
        /// <returns>秒数.</returns>
        internal static int ResolveAddin(GarsaVik.Model.Client.MarketData.Period versionList)
        {
            // Starts at 1, so any type not matched below, including Month, yields one second. The
            // products are int arithmetic, so a Week Count above 4971 goes past int.MaxValue.
            int result = 1;
            if (versionList.Type == PeriodType.Week)
            {
                // A week bar is five days, so Count 1 gives 432000 seconds, the same constant
                // PublishProject uses for one five-day block.
                result = 5 * 24 * 60 * 60 * versionList.Count;
            }

            if (versionList.Type == PeriodType.Day)
            {
                result = 24 * 60 * 60 * versionList.Count;
            }

            if (versionList.Type == PeriodType.Hour)
            {
                result = 60 * 60 * versionList.Count;
            }

            if (versionList.Type == PeriodType.Minute)
            {
                result = 60 * versionList.Count;
            }

            return result;
        }

        /// <summary>
        /// 将从划分期起始日开始的小时数转换为日期..
        /// </summary>
        /// <param name="versionList">小时数.</param>
        /// <param name="previousOutput">周期.</param>
        /// <returns>时间.</returns>
        internal static DateTime SearchStream(double versionList, PeriodType previousOutput)
        {
            // hours / 522 gives months, and its integer form from PartitionFactory picks how many
            // months to add to reasonLength. The remainder (months - month) then scales the span
            // from that date to one month later into the final offset. For example, 7569 hours is
            // 14.5 months; with 14 as the integer, the offset is half of that month's span.
            if (previousOutput == PeriodType.Month)
            {
                double months = versionList / ChartScaleConverter.previousOutput;
                int month = (int)PartitionFactory.FreeDatabase(months);
                DateTime start = reasonLength;
                DateTime date = TextFileType.FreeDatabase(ref start, month);
                TimeSpan monthSpan = ToolboxLoader.FreeDatabase(TextFileType.FreeDatabase(ref date, 1), date);
                int offset = (int)(DockingPaneSettings.FreeDatabase(ref monthSpan) * (months - month));
                return PaneTable.FreeDatabase(ref date, offset);
            }

            // Hours times 3600 give seconds, and seconds / 86400 / 5 counts elapsed five-day
            // blocks. The seconds are added to reasonLength, and week * 2 goes into the outer
            // addition. This puts back the two days per block that PublishProject subtracts. For
            // example, 240 hours is 864000 seconds, or 2 blocks, so 4 is passed on top.
            int week = (int)PartitionFactory.FreeDatabase(ChartScaleConverter.versionList * versionList / 86400d / 5d);
            return LineToken.FreeDatabase(
                LineToken.FreeDatabase(reasonLength, DockingPaneCollection.FreeDatabase(ChartScaleConverter.versionList * versionList)),
                ToolboxDesigner.FreeDatabase(week * 2));
        }

        /// <summary>
        /// 将从划分期起始日开始的周期数转换为日期..
        /// </summary>
        /// <param name="versionList">周期数.</param>
        /// <param name="previousOutput">周期.</param>
        /// <returns>时间.</returns>
        internal static DateTime SearchStream(double versionList, GarsaVik.Model.Client.MarketData.Period previousOutput)
        {
            // Same month handling as the hour overload, but the input is already a month count and
            // Count is not used. So 14.5 lands half-way into the month 14 months past
            // reasonLength.
            if (previousOutput.Type == PeriodType.Month)
            {
                var month = (int)PartitionFactory.FreeDatabase(versionList);
                DateTime start = reasonLength;
                DateTime date = TextFileType.FreeDatabase(ref start, month);
                TimeSpan monthSpan = ToolboxLoader.FreeDatabase(TextFileType.FreeDatabase(ref date, 1), date);
                int offset = (int)(DockingPaneSettings.FreeDatabase(ref monthSpan) * (versionList - PartitionFactory.FreeDatabase(versionList)));
                return PaneTable.FreeDatabase(ref date, offset);
            }

            // Bar count times ResolveAddin seconds gives trading seconds. For example, 10 daily
            // bars is 864000 seconds, or 2 blocks, so week * 2 = 4 goes into the outer addition as
            // in the hour overload.
            int seconds = ResolveAddin(previousOutput);
            int week = (int)PartitionFactory.FreeDatabase(seconds * versionList / 86400d / 5d);
            return LineToken.FreeDatabase(
                LineToken.FreeDatabase(reasonLength, DockingPaneCollection.FreeDatabase(seconds * versionList)),
                ToolboxDesigner.FreeDatabase(week * 2));
        }

        /// <summary>
        /// 将给定的日期转换为从划分期起始日的小时数.
        /// </summary>
        /// <param name="versionList">时间.</param>
        /// <param name="previousOutput">周期.</param>
        /// <returns>小时数.</returns>
        internal static double PublishProject(DateTime versionList, PeriodType previousOutput)
        {
            // Months count from January 2001 here, not from reasonLength: March 2002 gives (1 * 12
            // + 2) * 522 = 7308 hours.
            if (previousOutput == PeriodType.Month)
            {
                return ((versionList.Year - 2001) * 12 + (versionList.Month - 1)) * ChartScaleConverter.previousOutput;
            }

            // The value read from span splits into whole sevens (weeks) and a remainder. Each week
            // adds 5 * 24 hours, so two days of every seven are dropped.
            TimeSpan span = versionList.Subtract(reasonLength);
            var weeks = (int)PartitionFactory.FreeDatabase(AssistantList.FreeDatabase(ref span) / 7d);
            // A remainder above 5 falls in the dropped days, so the date snaps to the start of the
            // next block. With weeks 3 this gives 4 * 120 = 480 hours, where @lock (120) equals 5
            // * 24.
            if (AssistantList.FreeDatabase(ref span) % 7d > 5)
            {
                return (weeks + 1) * @lock;
            }

            // Within the current block, StoreQueue's day count minus one plus the time of day
            // forms a TimeSpan. Dividing it by 3600 gives hours, which are added to the whole
            // weeks.
            var days = (int)StoreQueue.FreeDatabase(ref versionList) - 1;
            TimeSpan time = new TimeSpan(days, versionList.Hour, versionList.Minute, versionList.Second, versionList.Millisecond);
            double hours = DockingPaneSettings.FreeDatabase(ref time) / ChartScaleConverter.versionList;
            return weeks * 5 * 24 + hours;
        }

        /// <summary>
        /// 将给定的小时数转换为索引.
        /// </summary>
        /// <param name="versionList">小时数.</param>
        /// <param name="previousOutput">周期.</param>
        /// <returns>索引.</returns>
        internal static int ReduceAssistant(double versionList, GarsaVik.Model.Client.MarketData.Period previousOutput)
        {
            // Adds half a bar length before converting, so the date handed to
            // TimeConverter.DateTimeToIndex sits mid-bar. A one-hour period adds 0.5 hours and a
            // one-month period adds 261.
            double versionsret = ShowPane(previousOutput);
            return TimeConverter.DateTimeToIndex(SearchStream(versionList + versionsret / 2.0, previousOutput.Type), previousOutput);
        }

        /// <summary>
        /// 将给定的日期转换为从划分期起始日的周期数.
        /// </summary>
        /// <param name="versionList">时间.</param>
        /// <param name="previousOutput">周期.</param>
        /// <returns>周期数.</returns>
        internal static double PublishProject(DateTime versionList, GarsaVik.Model.Client.MarketData.Period previousOutput)
        {
            // Here month positions are plain month counts from January 2001, without the 522
            // factor the hour overload applies.
            if (previousOutput.Type == PeriodType.Month)
            {
                return (versionList.Year - 2001) * 12 + (versionList.Month - 1);
            }

            // ResolveAddin seconds per bar divide the trading seconds. A date in the dropped days
            // returns the start of the next block: weeks 3 with daily bars gives 4 * 432000 /
            // 86400 = 20. Otherwise two days of seconds per whole week come off TotalSeconds
            // before dividing.
            int total = ResolveAddin(previousOutput);
            TimeSpan span = versionList.Subtract(reasonLength);
            var weeks = (int)PartitionFactory.FreeDatabase(AssistantList.FreeDatabase(ref span) / 7d);
            if (AssistantList.FreeDatabase(ref span) % 7d > 5)
            {
                return (weeks + 1) * 432000f / total;
            }
            else
            {
                return (span.TotalSeconds - weeks * 2 * 24 * 60 * 60) / total;
            }
        }

        #endregion

        /// <summary>
        /// 测量坐标轴的标识字符串需要占据的大小.
        /// </summary>
        /// <param name="versionList">数据范围.</param>
        /// <param name="previousOutput">绘制区域.</param>
        /// <param name="logDisposed">Y轴是否不再细分.</param>
        /// <returns>标识字符串需要占据的大小.</returns>
        internal static Size InsertDatabase(Rectangle versionList, Rectangle previousOutput, bool logDisposed = false)
        {
            // verticalSpan is read from the draw area with the same two accessors that
            // horzontalSpan uses on the data range. Together they set the x step.
            double verticalSpan = StubFactory.FreeDatabase(ref previousOutput) - DomainStack.FreeDatabase(ref previousOutput);
            double horzontalSpan = StubFactory.FreeDatabase(ref versionList) - DomainStack.FreeDatabase(ref versionList);

            // A draw-area span over 400 uses the gap 120, otherwise 100. The y step chooses 75 or
            // 40 from the other span the same way, and only the y step receives the no-fifths
            // flag.
            double xAxisGridHardSpan = verticalSpan > 400 ? @lock : rootCaption;
            double xSignInterval = InsertDatabase(horzontalSpan, verticalSpan, (int)xAxisGridHardSpan);
            double yAxisGridHardSpan = DockingPaneEventArgs.FreeDatabase(ref previousOutput) - ProcessContext.FreeDatabase(ref previousOutput) > 400 ? ChartScaleConverter.logDisposed : childLog;
            double ySignInterval = InsertDatabase(DockingPaneEventArgs.FreeDatabase(ref versionList) - ProcessContext.FreeDatabase(ref versionList), DockingPaneEventArgs.FreeDatabase(ref previousOutput) - ProcessContext.FreeDatabase(ref previousOutput), (int)yAxisGridHardSpan, logDisposed);
            return new Size(xSignInterval, ySignInterval);
        }

        /// <summary>
        /// 测量坐标轴的标识字符串需要占据的大小.
        /// </summary>
        /// <param name="versionList">数据跨度.</param>
        /// <param name="previousOutput">像素跨度.</param>
        /// <param name="logDisposed">是否不再细分.</param>
        /// <returns>标识字符串需要占据的大小.</returns>
        internal static double QuoteEditor(double versionList, double previousOutput, bool logDisposed = false)
        {
            return InsertDatabase(versionList, previousOutput, ChartScaleConverter.logDisposed, logDisposed);
        }

        /// <summary>
        /// 测量坐标轴的标识字符串需要占据的大小.
        /// </summary>
        /// <param name="versionList">数据跨度.</param>
        /// <param name="previousOutput">像素跨度.</param>
        /// <param name="logDisposed">硬间隔.</param>
        /// <param name="lock">是否不再按五等分细分.</param>
        /// <returns>标识字符串需要占据的大小.</returns>
        internal static double InsertDatabase(double versionList, double previousOutput, int logDisposed, bool @lock = false)
        {
            // The raw interval is the data amount covered by logDisposed pixels. A data span of 50
            // over 500 pixels with gap 75 gives 7.5 before the helper calls reshape it. A zero
            // pixel span makes it infinite or NaN.
            double interval = logDisposed * versionList / previousOutput;
            interval = ServerEditor.FreeDatabase(ActivityEditor.FreeDatabase(interval));
            interval = DeploymentSettings.FreeDatabase(10, interval);
            // Prefers a fifth, then a half, of the reshaped interval, as long as that finer step
            // still covers at least logDisposed pixels. With interval 10, 50 units and 500 pixels,
            // a fifth is 20 pixels and a half is 50, both under 75, so 10 stays. @lock skips only
            // the fifth.
            if (!@lock && interval / 5.0 * previousOutput / versionList >= logDisposed)
            {
                interval /= 5.0;
            }
            else
            {
                if (interval / 2.0 * previousOutput / versionList >= logDisposed)
                {
                    interval /= 2.0;
                }
            }

            return interval;
        }
    }
}
