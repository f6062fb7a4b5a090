/*
 * Draws the tick chart's X axis and supplies its ranges from the owning MenuSet's history. The
 * horizontal range is fixed at -300 to 0, and position x maps to history index count + x, so the
 * newest record sits at -1. DisconnectPartition sizes the vertical range from positive prices in
 * view. HideDrive draws time marks and the bid and ask lines over the same index window.
 */
using System;
using GarsaVik.Client.Chart.ViewModel.Scales;
using GarsaVik.Client.Chart.ViewModel.Series;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart.Series;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Model.MarketData;
using Rectangle = System.Windows.Rect;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Client.Chart
{
    /// <summary>
    /// 分笔K线的X轴.
    /// </summary>
    internal sealed class PcitureEventArgs : FileSite
    {
        /// <summary>
        /// K线视图模型.
        /// </summary>
        private readonly MenuSet rootCancel;

        /// <summary>
        /// 横坐标范围.
        /// </summary>
        private readonly DoubleRange nextSyncObject = new DoubleRange(-300, 0.0);

        public PcitureEventArgs(MenuSet tickKline)
        {
            rootCancel = tickKline;
        }

        /// <summary>
        /// 网格间隔.
        /// </summary>
        public override Size GridStep
        {
            get { return new Size(0.1, 1); }
        }

        /// <summary>
        /// 横坐标范围.
        /// </summary>
        /// <param name="versionList">横坐标的“键”范围.</param>
        /// <returns>横坐标范围.</returns>
        public override DoubleRange ReplaceProject(DoubleRange versionList)
        {
            return nextSyncObject;
        }

        /// <summary>
        /// 纵坐标范围.
        /// </summary>
        /// <param name="versionList">横坐标范围.</param>
        /// <returns>纵坐标范围.</returns>
        public override DoubleRange DisconnectPartition(DoubleRange versionList)
        {
            if (rootCancel.TicksHistory == null)
            {
                return DoubleRange.versionList;
            }

            // 查找
            int index = RegistryConverter.FreeDatabase(rootCancel.TicksHistory) + (int)versionList.Min;
            // The scan starts at count plus the range's minimum. With 400 records and Min -300 it
            // starts at 100, while Min -500 gives -100, raised to 0. It always runs to the newest
            // record, whatever Max is.
            if (index < 0)
            {
                index = 0;
            }

            // bottom and top start at opposite infinities so the first price replaces each. Only
            // prices above zero reach bottom, so unset sides stored as 0 do not pull the range
            // down.
            double bottom = double.PositiveInfinity;
            double top = double.NegativeInfinity;
            for (int i = index; i < RegistryConverter.FreeDatabase(rootCancel.TicksHistory); ++i)
            {
                TickRecord ticks = ImageHelper.FreeDatabase(rootCancel.TicksHistory, i);

                if (ticks.Bid > 0.0)
                {
                    bottom = FunctionLoader.FreeDatabase(bottom, ticks.Bid);
                }

                if (ticks.Ask > 0.0)
                {
                    bottom = FunctionLoader.FreeDatabase(bottom, ticks.Ask);
                }

                top = EditorSettings.FreeDatabase(top, EditorSettings.FreeDatabase(ticks.Ask, ticks.Bid));
            }

            // 处理空值.
            if (AddinProvider.FreeDatabase(bottom) || AddinProvider.FreeDatabase(top))
            {
                // If bottom or top never left its infinity, for example with an empty window or
                // only zero prices, the shared default range is used.
                return DoubleRange.versionList;
            }

            return new DoubleRange(bottom, top);
        }

        /// <summary>
        /// 绘制刻度与买卖线.
        /// </summary>
        /// <param name="versionList">数据范围.</param>
        /// <param name="previousOutput">绘制区域.</param>
        /// <param name="logDisposed">绘制目标.</param>
        public override void HideDrive(Rectangle versionList, Rectangle previousOutput, IChartDrawingSurface logDisposed)
        {
            // Nothing is drawn for a missing or empty history; the clamps below need at least one
            // record.
            if (rootCancel.TicksHistory == null || RegistryConverter.FreeDatabase(rootCancel.TicksHistory) == 0)
            {
                return;
            }

            // left is the first index in view: the data range's left edge plus the count, kept
            // within 0..count-1. With 400 records and a left edge of -300, i starts at 100 and x =
            // i - offset at -300.
            int left = RegistryConverter.FreeDatabase(rootCancel.TicksHistory) + (int)DomainStack.FreeDatabase(ref versionList);
            int offset = RegistryConverter.FreeDatabase(rootCancel.TicksHistory);
            if (left < 0)
            {
                left = 0;
            }

            if (left >= RegistryConverter.FreeDatabase(rootCancel.TicksHistory))
            {
                left = RegistryConverter.FreeDatabase(rootCancel.TicksHistory) - 1;
            }

            double lastBid = 0;
            double lastAsk = 0;
            int lastBidLeft = 0;

            TickRecord firstTicks = ImageHelper.FreeDatabase(rootCancel.TicksHistory, left);
            DateTime lastMinuteData01 = firstTicks.Time;
            DateTime lastMinuteData05 = ImageHelper.FreeDatabase(rootCancel.TicksHistory, left).Time;

            logDisposed.SetDrawingTools(logDisposed.DefaultLineStyle);

            // 绘制横坐标.
            for (int i = left; i < RegistryConverter.FreeDatabase(rootCancel.TicksHistory); ++i)
            {
                int x = i - offset;
                TickRecord  ticks = ImageHelper.FreeDatabase(rootCancel.TicksHistory, i);
                bool exist = false;
                DateTime time = ticks.Time;
                // A long mark (offsets 0 to -8, y PositiveInfinity) appears where the
                // QueueDesigner value of the tick time, divided by 20, changes. Both trackers
                // start at the first visible time, so that record gets no mark.
                if (QueueDesigner.FreeDatabase(ref time) / 20 != QueueDesigner.FreeDatabase(ref lastMinuteData01) / 20)
                {
                    logDisposed.DrawLineSegment(
                        new PointSegment(x, double.PositiveInfinity, 0, 0),
                        new PointSegment(x, double.PositiveInfinity, 0, -8), true);
                    lastMinuteData01 = ticks.Time;
                    exist = true;
                }

                time = ticks.Time;
                // A short mark (0 to -5) appears where the value divided by 5 changes, unless a
                // long mark was already drawn at this x.
                if (QueueDesigner.FreeDatabase(ref time) / 5 != QueueDesigner.FreeDatabase(ref lastMinuteData05) / 5)
                {
                    if (!exist)
                    {
                        logDisposed.DrawLineSegment(
                            new PointSegment(x, double.PositiveInfinity, 0, 0),
                            new PointSegment(x, double.PositiveInfinity, 0, -5), true);
                    }

                    lastMinuteData05 = ticks.Time;
                }
            }

            // 绘制买线.
            logDisposed.SetDrawingTools(rootCancel.BidStyle);
            for (int i = left; i < RegistryConverter.FreeDatabase(rootCancel.TicksHistory); ++i)
            {
                int x = i - offset;
                TickRecord  ticks = ImageHelper.FreeDatabase(rootCancel.TicksHistory, i);
                // Zero bids are skipped. A segment joins x - 1 to x only after a positive bid has
                // been seen, so the line starts at the first priced record.
                if (ticks.Bid > 0)
                {
                    if (lastBid > 0)
                    {
                        logDisposed.DrawLineSegment(
                            new Point(x - 1, lastBid),
                            new Point(x, ticks.Bid), true);
                    }

                    lastBid = ticks.Bid;
                    lastBidLeft = x;
                }
            }

            // The last bid extends flat to the data range's right edge. x is always negative here,
            // so lastBidLeft != 0 fails only when no positive bid was found.
            if (lastBid > 0 && lastBidLeft != 0)
            {
                logDisposed.DrawLineSegment(
                    new Point(lastBidLeft, lastBid),
                    new Point(StubFactory.FreeDatabase(ref versionList), lastBid), true);
            }

            lastBidLeft = 0;

            // 绘制卖线.
            logDisposed.SetDrawingTools(rootCancel.AskStyle);
            for (int i = left; i < RegistryConverter.FreeDatabase(rootCancel.TicksHistory); ++i)
            {
                int x = i - offset;
                TickRecord  ticks = ImageHelper.FreeDatabase(rootCancel.TicksHistory, i);
                if (ticks.Ask > 0)
                {
                    if (lastAsk > 0)
                    {
                        logDisposed.DrawLineSegment(
                            new Point(x - 1, lastAsk),
                            new Point(x, ticks.Ask), true);
                    }

                    lastBidLeft = x;
                    lastAsk = ticks.Ask;
                }
            }

            if (lastAsk > 0 && lastBidLeft != 0)
            {
                logDisposed.DrawLineSegment(
                    new Point(lastBidLeft, lastAsk),
                    new Point(StubFactory.FreeDatabase(ref versionList), lastAsk), true);
            }
        }

        /// <summary>
        /// Raises the inherited change notification with EventArgs.Empty; MenuSet calls this after
        /// each new quote.
        /// </summary>
        internal void CloseIcon()
        {
            TestToolbox(EventArgs.Empty);
        }
    }
}
