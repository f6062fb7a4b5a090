/*
 * Draws one instrument's price chart onto a drawing surface and supplies the horizontal and
 * vertical axis ranges the host uses to lay it out. Bar indices map to x positions through the
 * chart period, and each range query or drawing pass turns its visible x span into an index
 * window. It asks the chart to load bars when the current window does not cover that span, then
 * reads them from the shared bars array. The fields bars, barsFirstIndex and barsLastIndex hold
 * that window; DisablePartition resets it and keeps a copy in cachedBars so LoadBars can reuse it.
 * View-model property changes clear that copy and refresh the instrument and period, and Dispose
 * must be called to end the subscription.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming;

using NLog;

#endregion

namespace Client.Chart
{
    /// <summary>
    /// Chart site that keeps a loaded window of bars and draws price, position and volume marks
    /// from it; the host calls the range overrides and HideDrive, while mouse and key overrides
    /// keep BarUnderMouse current.
    /// </summary>
    internal sealed class ClientSite : FileSite, BuilderManager, IDisposable
    {
        #region LifeTime

        #region Private Readonly Fields

        /// <summary>
        /// Upper bound of the fixed vertical range that DisconnectPartition returns when
        /// range.ShowResource is set.
        /// </summary>
        private const double DefaultMaxPrice = 10000;
        /// <summary>
        /// Lower bound of that fixed range, divided by 10 to the power (5 - PriceScale), so
        /// PriceScale 5 keeps 500 and PriceScale 3 gives 5.
        /// </summary>
        private const double DefaultMinPrice = 500;
        /// <summary>
        /// Smallest vertical span enforced for one-minute charts at PriceScale 5; narrower spans
        /// are padded equally on both sides up to this width.
        /// </summary>
        private const double MinFiveDigitRange = 0.01;
        /// <summary>
        /// Offset passed with every label anchor, so each text label is drawn relative to its price
        /// line rather than on the anchor point itself.
        /// </summary>
        private readonly Point labelOffset = new Point(4, -14);
        private readonly NodeDesigner chart;
        private readonly IChartViewModel viewModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the chart and view model and takes the starting period from the view model, so
        /// the first LoadBars cache check compares against a real period.
        /// </summary>
        public ClientSite(NodeDesigner properties, IChartViewModel chartViewModel)
        {
            chart = properties;
            viewModel = chartViewModel;

            period = chartViewModel.Period;

            // The view model holds a reference back to this site through this handler until
            // Dispose removes it.
            viewModel.PropertyChanged += OnChartViewModelPropertyChanged;
        }

        #endregion

        #endregion

        #region Mapping methods

        /// <summary>
        /// Converts an x coordinate to a bar index using the chart's current period.
        /// </summary>
        private int XToIndex(double x)
        {
            return ChartScaleConverter.ReduceAssistant(x, chart.Period);
        }

        /// <summary>
        /// Converts a bar index to a date and time for the chart period, then to an x coordinate;
        /// differences between neighbouring indices give the width of one bar slot.
        /// </summary>
        private double IndexToX(int index)
        {
            return ChartScaleConverter.PublishProject(
                TimeConverter.IndexToDateTime(index, chart.Period), chart.Period.Type);
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Instrument the cached bars belong to; LoadBars reuses cachedBars only while this still
        /// equals the view model's instrument.
        /// </summary>
        private Guid instrumentId;
        /// <summary>
        /// Loaded bars for the index window barsFirstIndex..barsLastIndex; GetBar reads slot index
        /// - barsFirstIndex, and null slots mark bars with no data.
        /// </summary>
        private Bar[] bars;
        private int barsFirstIndex;
        private int barsLastIndex;
        /// <summary>
        /// Union of every window LoadBars has requested; requestedLastIndex below
        /// requestedFirstIndex means nothing has been requested yet.
        /// </summary>
        private int requestedFirstIndex;
        private int requestedLastIndex = -1;
        /// <summary>
        /// Copy of the last bars array, taken by DisablePartition and reused by LoadBars when a
        /// fresh load returns almost no data.
        /// </summary>
        private List<Bar> cachedBars = new List<Bar>();
        /// <summary>
        /// Index last handled by QuotePane, so the bar under the mouse is looked up only when the
        /// pointer crosses into another bar.
        /// </summary>
        private int barIndexUnderMouse;
        /// <summary>
        /// Period the cached bars were taken at; LoadBars reuses cachedBars only while it matches
        /// the chart period.
        /// </summary>
        private Period period;
        /// <summary>
        /// Set during tick or volume preloading when the chart series range is empty; cleared once
        /// at least 100 non-null bars are loaded.
        /// </summary>
        private bool waitingForBars;
        private Bar barUnderMouse;

        private readonly Logger logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Internal Properties

        /// <summary>
        /// Point at the last bar's x position and the last traded price.
        /// </summary>
        public Point FocusPoint
        {
            get { return new Point(IndexToX(chart.LastBarIndex), chart.LastPrice); }
        }

        /// <summary>
        /// Width of one bar slot, taken as the x distance between index 0 and index 1, with a
        /// vertical step of 1.
        /// </summary>
        public override Size GridStep
        {
            get { return new Size(IndexToX(1) - IndexToX(0), 1); }
        }

        public Bar BarUnderMouse
        {
            get { return barUnderMouse; }
            private set { barUnderMouse = value; }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The first helper check returns before anything is changed; past it, the bar cache is
        /// cleared and the instrument refreshed, and the second check decides whether the period is
        /// refreshed as well.
        /// </summary>
        private void OnChartViewModelPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (PartitionHelper.FreeDatabase(eventArgs.PropertyName, OutlineService.FreeDatabase(5131)))
            {
                return;
            }

            // Clearing here stops LoadBars from restoring bars that were cached for another
            // instrument or period.
            cachedBars.Clear();

            instrumentId = viewModel.InstrumentId;

            if (PartitionHelper.FreeDatabase(eventArgs.PropertyName, OutlineService.FreeDatabase(5152)))
            {
                return;
            }

            period = viewModel.Period;
        }

        #endregion

        #region Private Methods - Region Construction

        /// <summary>
        /// Gets horizontal axis rule for chart area
        /// </summary>
        /// <param name="range">Range for external containing rect</param>
        /// <returns>horizontal axis rule for chart area</returns>
        public override DoubleRange ReplaceProject(DoubleRange range)
        {
            // Either index being positive counts as loaded bars; when both are zero or negative
            // the shared empty value DoubleRange.versionList is returned.
            if (chart.FirstBarIndex > 0 || chart.LastBarIndex > 0)
            {
                var newParameter = new DoubleRange(
                    IndexToX(chart.FirstBarIndex), IndexToX(chart.LastBarIndex));

                return newParameter;
            }
            else
            {
                return DoubleRange.versionList;
            }
        }

        /// <summary>
        /// Gets vertical axis rule for chart area
        /// </summary>
        /// <param name="range">Range for external containing rect</param>
        /// <returns>vertical axis rule for chart area</returns>
        public override DoubleRange DisconnectPartition(DoubleRange range)
        {
            // When range.ShowResource is set, the fixed range is returned without loading or
            // scanning any bars; for example PriceScale 4 gives 50 to 10000.
            if (range.ShowResource)
            {
                return new DoubleRange(DefaultMinPrice / Math.Pow(10, 5 - chart.PriceScale), DefaultMaxPrice);
            }

            // The index window is clamped by GetFirstIndex and GetLastIndex to the chart's first
            // and last bar indices.
            int firstIndex = GetFirstIndex(range.Min);
            int lastIndex = GetLastIndex(range.Max);

            // Loads only when the shared window does not already cover first..last, so repeated
            // calls over the same span reuse the loaded bars.
            if (NeedsLoading(firstIndex, lastIndex))
            {
                LoadBars(firstIndex, lastIndex);
            }

            if (bars != null)
            {
                // Starts minValue at double.MaxValue and maxValue at 0 so the first positive Low
                // and High replace them; zero or negative prices never move either bound.
                double minValue = double.MaxValue;
                double maxValue = 0;

                int count = 0;

                // Walks only indices inside both the requested window and the loaded window, which
                // keeps GetBar inside the bars array.
                for (int index = Math.Max(firstIndex, barsFirstIndex);
                     index <= lastIndex && index <= barsLastIndex;
                     index++)
                {
                    Bar bar = GetBar(index);

                    if (bar != null)
                    {
                        if (maxValue < bar.High)
                        {
                            if (bar.High > 0)
                            {
                                maxValue = bar.High;
                            }
                        }

                        if (minValue > bar.Low)
                        {
                            if (bar.Low > 0)
                            {
                                minValue = bar.Low;
                            }
                        }

                        count++;
                    }
                }

                // With one or no non-null bars the scan cannot form a span, so the empty range is
                // returned.
                if (count <= 1)
                {
                    return DoubleRange.versionList;
                }

                if (minValue < double.MaxValue || maxValue > 0)
                {
                    var newParameter = new DoubleRange(minValue, maxValue);

                    // The padding below applies only to one-minute periods, at price scales 3 and
                    // 5.
                    if (chart.Period.Type == PeriodType.Minute)
                    {
                        if (chart.Period.Count == 1)
                        {
                            if (chart.PriceScale == 3)
                            {
                                // At PriceScale 3 a SplitAddin below 1 is widened by half the
                                // shortfall on each side; for example SplitAddin 0.4 moves Min
                                // down and Max up by 0.3.
                                if (newParameter.SplitAddin < 1)
                                {
                                    double store = (1 - newParameter.SplitAddin) / 2;
                                    newParameter = new DoubleRange(newParameter.Min - store, newParameter.Max + store);
                                }
                            }

                            if (chart.PriceScale == 5)
                            {
                                // At PriceScale 5 the threshold is MinFiveDigitRange; for example
                                // SplitAddin 0.004 pads each side by 0.003.
                                if (newParameter.SplitAddin < MinFiveDigitRange)
                                {
                                    double store = (MinFiveDigitRange - newParameter.SplitAddin) / 2;
                                    newParameter = new DoubleRange(newParameter.Min - store, newParameter.Max + store);
                                }
                            }
                        }
                    }

                    return newParameter;
                }
            }

            return DoubleRange.versionList;
        }

        /// <summary>
        /// Displays all
        /// </summary>
        /// <param name="range">Range for chart</param>
        /// <param name="viewRect">Container for chart viewer control</param>
        /// <param name="view">View</param>
        public override void HideDrive(Rect range, Rect viewRect, IChartDrawingSurface view)
        {
            // A missing chart or surface is logged and drawing stops, since every later step reads
            // from both.
            if (chart == null)
            {
                SelectionProvider.FreeDatabase(logger, OutlineService.FreeDatabase(20284));
                return;
            }

            if (view == null)
            {
                SelectionProvider.FreeDatabase(logger, OutlineService.FreeDatabase(20311));
                return;
            }

            // The last-price line is drawn only for a positive price and spans just the visible
            // range, unlike the position lines, which run to infinity on both sides.
            double lastPrice = chart.LastPrice;

            if (lastPrice > 0)
            {
                view.SetDrawingTools(chart.Properties.PriceLineStyle);

                view.DrawHorizontalLine(lastPrice, range.Left, range.Right);
            }

            // Resets the surface to its foreground style before the mouse price line and position
            // marks choose their own styles.
            view.SetDrawingTools(view.FgFillStyle);

            if (chart.Model.ShowPriceLine)
            {
                // The line's style and label depend on which position value the mouse is editing;
                // OpenPrice changes only the style and draws no label.
                switch (chart.Model.PositionParameter)
                {
                    case PositionParameter.StopLoss:
                        view.SetDrawingTools(viewModel.Style.TradeStopLossLineStyleHl);
                        view.DrawTextAt(
                            new PointSegment(new Point(double.NegativeInfinity, chart.Model.PriceUnderMouse), labelOffset),
                            OutlineService.FreeDatabase(5165), true);
                        break;
                    case PositionParameter.TakeProfit:
                        view.SetDrawingTools(viewModel.Style.TradeTakeProfitLineStyleHl);
                        view.DrawTextAt(
                            new PointSegment(new Point(double.NegativeInfinity, chart.Model.PriceUnderMouse), labelOffset),
                            OutlineService.FreeDatabase(5170), true);
                        break;
                    case PositionParameter.OpenPrice:
                        view.SetDrawingTools(viewModel.Style.TradePositionLineStyleHl);
                        break;
                }

                // The price-under-mouse line is drawn for every PositionParameter, in whatever
                // style the switch left set.
                view.DrawHorizontalLine(chart.Model.PriceUnderMouse, double.NegativeInfinity,
                                                                  double.PositiveInfinity);
            }

            // Position, stop-loss and take-profit marks are each drawn only when their price is
            // positive, so an unset value of 0 draws nothing.
            if (chart.Model.VisualPosition != null)
            {
                #region Position

                if (chart.Model.VisualPosition.OpenPrice > 0)
                {
                    view.SetDrawingTools(viewModel.Style.TradePositionLineStyle);

                    view.DrawHorizontalLine(
                        chart.Model.VisualPosition.OpenPrice, double.NegativeInfinity, double.PositiveInfinity);

                    // Label built from the format string returned by OutlineService with the
                    // position's Kind, Volume and Id, in that order.
                    string positionLabel = string.Format(
                        OutlineService.FreeDatabase(20350),
                        chart.Model.VisualPosition.Kind,
                        chart.Model.VisualPosition.Volume,
                        chart.Model.VisualPosition.Id);

                    view.DrawTextAt(
                        new PointSegment(new Point(double.NegativeInfinity, chart.Model.VisualPosition.OpenPrice), labelOffset),
                        positionLabel, true);
                }

                #endregion

                #region Stop Loss

                if (chart.Model.VisualPosition.StopLoss > 0)
                {
                    view.SetDrawingTools(viewModel.Style.TradeStopLossLineStyle);

                    view.DrawHorizontalLine(
                        chart.Model.VisualPosition.StopLoss, double.NegativeInfinity, double.PositiveInfinity);

                    view.DrawTextAt(
                        new PointSegment(new Point(double.NegativeInfinity, chart.Model.VisualPosition.StopLoss), labelOffset),
                        OutlineService.FreeDatabase(5165), true);
                }

                #endregion

                #region Take Profit

                if (chart.Model.VisualPosition.TakeProfit > 0)
                {
                    view.SetDrawingTools(viewModel.Style.TradeTakeProfitLineStyle);

                    view.DrawHorizontalLine(
                        chart.Model.VisualPosition.TakeProfit, double.NegativeInfinity, double.PositiveInfinity);

                    view.DrawTextAt(
                        new PointSegment(new Point(double.NegativeInfinity, chart.Model.VisualPosition.TakeProfit), labelOffset),
                        OutlineService.FreeDatabase(5170), true);
                }

                #endregion
            }

            // When fewer than two non-null bars are loaded, the last slot is cleared, so the flag
            // set below reads as not loaded.
            if (!WasBarsLoaded && bars != null)
            {
                bars[bars.Length - 1] = null;
            }

            if (bars != null)
            {
                if (chart.Model.TradeChartItem != null)
                {
                    // The trade chart item's WasBarsLoaded flag follows whether the last bars slot
                    // holds a bar.
                    chart.Model.TradeChartItem.WasBarsLoaded = !(bars[bars.Length - 1] == null);
                }
            }

            // Draws in the chosen style; candles and bars may also draw a line first when several
            // bars share one pixel.
            if (chart.Properties.RatesDrawStyle == RatesDrawStyle.Candlestick)
            {
                DrawCandles(range, viewRect, view);
            }

            if (chart.Properties.RatesDrawStyle == RatesDrawStyle.Bar)
            {
                DrawBars(range, viewRect, view);
            }

            if (chart.Properties.RatesDrawStyle == RatesDrawStyle.Line)
            {
                DrawLine(range, viewRect, view);
            }

            // Volumes come after the price bars and draw only when the view properties enable
            // them.
            DrawVolumes(range, view);
        }

        public bool WasBarsLoaded
        {
            // True only when at least two slots of the loaded array hold bars.
            get { return bars != null && bars.Count(b => b != null) > 1; }
        }

        /// <summary>
        /// Drops the loaded window and keeps its bars in cachedBars when any of them is non-null,
        /// so the next LoadBars can restore them.
        /// </summary>
        public void DisablePartition(IndexRange range)
        {
            if (bars != null)
            {
                if (bars.Count(b => b != null) >= 1)
                {
                    cachedBars = bars.ToList();
                }
            }

            barsFirstIndex = 0;
            barsLastIndex = 0;
            requestedFirstIndex = 0;
            // -1 against a first index of 0 marks the requested range as empty, so the next
            // LoadBars starts it fresh instead of merging with old bounds.
            requestedLastIndex = -1;
            bars = null;
        }

        /// <summary>
        /// Returns false only when bars are loaded and their window already covers first..last; any
        /// other case, including no bars yet, needs a load.
        /// </summary>
        private bool NeedsLoading(int firstIndex, int lastIndex)
        {
            if (bars != null)
            {
                if (barsFirstIndex <= firstIndex)
                {
                    return (barsLastIndex < lastIndex);
                }
            }

            return true;
        }

        /// <summary>
        /// Maps a bar index to its slot in the array; callers keep index between barsFirstIndex and
        /// barsLastIndex.
        /// </summary>
        private Bar GetBar(int index)
        {
            return bars[index - barsFirstIndex];
        }

        /// <summary>
        /// Analyze charting bars and include some indexes into request area if it's needed for correct displaying inside chart host 
        /// </summary>
        /// <param name="firstIndex">A start bar index for drawing</param>
        /// <param name="lastIndex">An end bar index for drawing</param>
        private void LoadBars(int firstIndex, int lastIndex)
        {
            // The caller's first index is kept because the tick and volume preload sizes itself
            // from the visible span, not from the padded request.
            int initialFirstIndex = firstIndex;

            // Nothing is loaded for an empty or inverted window, or when the loaded bars already
            // cover it.
            if (firstIndex >= lastIndex || bars != null && barsFirstIndex <= firstIndex &&
                                                               barsLastIndex >= lastIndex)
            {
                return;
            }

            int requestRange = lastIndex - firstIndex;
            // Pads the start by half the window, rounded up, and the end by half rounded down; for
            // example a window of 51 adds 26 before and 25 after.
            int additionalPerSide = requestRange / 2 + requestRange % 2;

            if (viewModel != null)
            {
                // Indicators may need more history than that padding, so the start is padded by
                // the largest BarsCountToLoad among them when it is bigger.
                if (viewModel.Indicators.Any())
                {
                    Int32 indexesForIndicators =
                        viewModel.Indicators.Select(indicatorVm => indicatorVm.IndicatorModel).Max(
                            indicator => indicator.BarsCountToLoad);

                    additionalPerSide = Math.Max(additionalPerSide, indexesForIndicators);
                }
            }

            firstIndex -= additionalPerSide;
            lastIndex += requestRange / 2;

            // Both ends are clamped to the bars the chart holds. For example, window 100..150 with
            // an indicator needing 40 becomes 60..175 before clamping.
            if (firstIndex < chart.FirstBarIndex) firstIndex = chart.FirstBarIndex;
            if (lastIndex > chart.LastBarIndex) lastIndex = chart.LastBarIndex;

            PeriodType periodType = viewModel == null ? default(PeriodType) : viewModel.Period.Type;
            // Visible span measured from the unpadded first index to the padded last index; in the
            // example above it is 175 - 100 = 75.
            int uiBarsQty = lastIndex - initialFirstIndex;
            // For tick and volume periods, growing pieces are loaded backwards from the last index
            // before the main request, for as long as their total is under the visible span.
            if (periodType == PeriodType.Tick || periodType == PeriodType.Volume)
            {
                if (lastIndex - firstIndex > uiBarsQty)
                {
                    Int32 barFragmentation = 20;
                    Int32 expandPerStep = 10;
                    int remainIndex = lastIndex;
                    Int32 fullExpand = 0;
                    if (chart.BarSeries.Range.IsEmpty) waitingForBars = true;

                    // With the example 60..175 and span 75, pieces of 20, 30 and 40 load 155..175,
                    // 125..155 and 85..125, and the loop stops at a total of 90; it also stops
                    // once a piece would start below 0.
                    do
                    {
                        if (remainIndex - barFragmentation < 0) break;
                        chart.LoadDrive(remainIndex - barFragmentation, remainIndex);
                        remainIndex = remainIndex - barFragmentation;
                        fullExpand += barFragmentation;
                        barFragmentation += expandPerStep;
                    }
                    while (fullExpand < uiBarsQty);
                }
            }

            // The main request covers the whole padded window; its result is discarded if it is
            // null, leaving the previous bars in place.
            Bar[] stubRequest = chart.LoadDrive(firstIndex, lastIndex);

            if (stubRequest != null)
            {
                // The cached copy is tried only on a fresh load that returns at most one bar, when
                // the cache holds bars.
                if (bars == null && stubRequest.Count(b => b != null) <= 1 && cachedBars.Count > 0)
                {
                    if (cachedBars.Count(b => b == null) <= 1)
                    {
                        if (Math.Abs(lastIndex - firstIndex) <= cachedBars.Count)
                        {
                            // Reuse needs the same period and a cache the same length as the new
                            // result; then the cached array is used with its last slot taken from
                            // the new result.
                            if (period == chart.Period && cachedBars.Count == stubRequest.Length)
                            {
                                if (viewModel != null)
                                {
                                    if (instrumentId == viewModel.InstrumentId)
                                    {
                                        bars = cachedBars.ToArray();
                                        bars[bars.Length - 1] = stubRequest[stubRequest.Length - 1];
                                    }
                                    else
                                    {
                                        // A cache for another instrument is dropped and bars stays
                                        // null, so the next draw asks for a load again.
                                        cachedBars.Clear();
                                    }
                                }
                                else
                                {
                                    cachedBars.Clear();
                                }
                            }
                            else
                            {
                                bars = stubRequest;
                            }
                        }
                        else
                        {
                            bars = stubRequest;
                        }
                    }
                    else
                    {
                        bars = stubRequest;
                    }
                }
                else
                {
                    bars = stubRequest;
                }

                // Records the window the array now covers, which GetBar and every drawing loop
                // depend on.
                barsFirstIndex = firstIndex;
                barsLastIndex = lastIndex;
            }

            // The first load after a reset starts the requested range; later loads widen it to the
            // union of all windows requested.
            if (requestedLastIndex < requestedFirstIndex)
            {
                requestedFirstIndex = firstIndex;
                requestedLastIndex = lastIndex;
            }
            else
            {
                requestedFirstIndex = Math.Min(requestedFirstIndex, firstIndex);
                requestedLastIndex = Math.Max(requestedLastIndex, lastIndex);
            }

            // Once the tick or volume preload has produced at least 100 non-null bars, the chart's
            // keywordsHandle flag is set and waiting ends.
            if (waitingForBars)
            {
                if (bars != null)
                {
                    if (bars.Count(b => b != null) >= 100)
                    {
                        chart.keywordsHandle = true;
                        waitingForBars = false;
                    }
                }
            }
        }

        private void DrawVolumes(Rect range, IChartDrawingSurface view)
        {
            // Does nothing when volumes are hidden in the view properties.
            if (!chart.Model.ViewProperties.ShowVolumes)
            {
                return;
            }

            int firstIndex = GetFirstIndex(range.Left);
            int lastIndex = GetLastIndex(range.Right);

            if (NeedsLoading(firstIndex, lastIndex))
            {
                LoadBars(firstIndex, lastIndex);
            }

            // The largest volume is drawn at one tenth of the range height, and the others scale
            // to it.
            double maxVolumeHeight = range.Height * 0.1;

            if (bars != null && firstIndex < lastIndex)
            {
                // First pass finds the largest TickCount in the loaded part of the window; null
                // bars count as 0.
                double maxVolume = 0;
                for (int specialIndex = Math.Max(firstIndex, barsFirstIndex);
                     specialIndex <= lastIndex && specialIndex <= barsLastIndex;
                     specialIndex++)
                {
                    maxVolume = Math.Max(
                        maxVolume, GetBar(specialIndex) != null ? GetBar(specialIndex).TickCount : 0);
                }

                // When every TickCount is 0 nothing is drawn, which also avoids dividing by zero
                // below.
                if (maxVolume > 0)
                {
                    double intervalWidth = IndexToX(1) - IndexToX(0);

                    double originalPosition = IndexToX(firstIndex);

                    view.SetDrawingTools(chart.Properties.VolumesStyle);

                    for (int index = Math.Max(firstIndex, barsFirstIndex);
                         index <= lastIndex && index <= barsLastIndex;
                         index++)
                    {
                        Bar bar = GetBar(index);
                        if (bar != null)
                        {
                            // For example, with maxVolume 200 and a range height of 50, a bar with
                            // TickCount 100 gets a height of 2.5 from the bottom edge.
                            double height = bar.TickCount * maxVolumeHeight / maxVolume;

                            view.DrawLineSegment(
                                new Point(originalPosition, range.Bottom),
                                new Point(originalPosition, range.Bottom + height),
                                true);
                        }

                        // The x position advances one slot for every index, null bars included, so
                        // later bars stay lined up with their indices.
                        originalPosition += intervalWidth;
                    }
                }
            }
        }

        private void DrawCandles(Rect range, Rect viewRect, IChartDrawingSurface view)
        {
            // A negative left edge is logged through DialogScope, and drawing then continues.
            if (range.Left < 0)
            {
                DialogScope.FreeDatabase(logger, OutlineService.FreeDatabase(20381));
            }

            int firstIndex = GetFirstIndex(range.Left);
            int lastIndex = GetLastIndex(range.Right);

            // Width of one bar slot in x units; multiplying by view pixels per x unit gives pixels
            // per bar.
            double originalPosition = IndexToX(1) - IndexToX(0);

            double pixelsPerPoint = viewRect.Width / range.Width * originalPosition;

            // Candle body half-width is 35% of a slot, truncated; it is reduced by one when the
            // body plus its centre pixel would fill the slot, so neighbouring candles keep a gap.
            int barWidth = (int)(pixelsPerPoint * 0.35);

            // Check bar body width on screen

            if ((barWidth * 2 + 1) >= pixelsPerPoint)
            {
                barWidth--;
            }

            // When bars are narrower than a pixel, only every Nth bar is drawn; for example 0.25
            // pixels per bar gives a step of 4, and the line chart is drawn underneath as well.
            int indexStep = (int)(1 / pixelsPerPoint);
            if (indexStep < 1) indexStep = 1;

            if (indexStep > 1)
            {
                DrawLine(range, viewRect, view);
            }

            if (firstIndex < lastIndex)
            {
                if (NeedsLoading(firstIndex, lastIndex))
                {
                    LoadBars(firstIndex, lastIndex);
                }

                if (bars != null)
                {
                    // Three passes share one style each: falling bars (Open above Close), rising
                    // bars (Open at or below Close), and bars where Open equals Close; bars with
                    // Open of 0 are skipped in all three.
                    view.SetDrawingTools(chart.Properties.DownBarBorderStyle);
                    view.SetDrawingTools(chart.Properties.DownBarFillStyle);

                    int defaultIndex = Math.Max(firstIndex, barsFirstIndex);

                    for (int index = defaultIndex; index <= lastIndex && index <= barsLastIndex; index += indexStep)
                    {
                        Bar bar = GetBar(index);
                        double barX = IndexToX(index);

                        if (bar != null)
                        {
                            if (bar.Open > 0 && bar.Open > bar.Close)
                            {
                                // Wick from Low to High, then a body from Close to Open widened by
                                // barWidth on each side.
                                view.DrawVerticalLine(barX, bar.Low, bar.High);

                                if (barWidth > 0)
                                {
                                    view.DrawEllipseShape(
                                        new PointSegment(barX, bar.Close, -barWidth),
                                        new PointSegment(barX, bar.Open, barWidth),
                                        true);
                                }
                            }
                        }
                    }

                    view.SetDrawingTools(chart.Properties.UpBarBorderStyle);
                    view.SetDrawingTools(chart.Properties.UpBarFillStyle);

                    for (int index = defaultIndex; index <= lastIndex && index <= barsLastIndex; index += indexStep)
                    {
                        Bar bar = GetBar(index);
                        double barX = IndexToX(index);

                        if (bar != null)
                        {
                            if (bar.Open > 0 && bar.Open <= bar.Close)
                            {
                                // Rising bars put the body from Open up to Close; bars with Open
                                // equal to Close are drawn here and again in the third pass.
                                view.DrawVerticalLine(barX, bar.Low, bar.High);

                                if (barWidth > 0)
                                {
                                    view.DrawEllipseShape(
                                        new PointSegment(barX, bar.Open, -barWidth),
                                        new PointSegment(barX, bar.Close, barWidth),
                                        true);
                                }
                            }
                        }
                    }

                    view.SetDrawingTools(chart.Properties.ZeroBarBorderStyle);

                    for (int index = defaultIndex; index <= lastIndex && index <= barsLastIndex; index += indexStep)
                    {
                        Bar bar = GetBar(index);
                        double barX = IndexToX(index);

                        if (bar != null)
                        {
                            // Flat bars get a short mark at their price and, when bars are wider
                            // than two pixels, a horizontal tick barWidth wide on each side.
                            if (bar.Open > 0 && Math.Abs(bar.Open - bar.Close) < double.Epsilon)
                            {
                                view.DrawLineSegment(
                                    new PointSegment(barX, bar.Open, 0), new PointSegment(barX, bar.Close, 0, 1), true);
                                if (pixelsPerPoint > 2)
                                {
                                    view.DrawLineSegment(
                                        new PointSegment(barX, bar.Open, -barWidth),
                                        new PointSegment(barX, bar.Close, barWidth),
                                        true);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same windowing and step rules as DrawCandles; draws a Low-High stroke with an open tick
        /// to the left and a close tick to the right.
        /// </summary>
        private void DrawBars(Rect range, Rect viewRect, IChartDrawingSurface view)
        {
            int firstIndex = GetFirstIndex(range.Left);
            int lastIndex = GetLastIndex(range.Right);

            double originalPosition = IndexToX(1) - IndexToX(0);

            double pixelsPerPoint = viewRect.Width / range.Width * originalPosition;

            int indexStep = (int)(1 / pixelsPerPoint);
            if (indexStep < 1) indexStep = 1;

            if (indexStep > 1)
            {
                DrawLine(range, viewRect, view);
            }

            if (firstIndex < lastIndex)
            {
                if (NeedsLoading(firstIndex, lastIndex))
                {
                    LoadBars(firstIndex, lastIndex);
                }

                if (bars != null)
                {
                    // Falling bars first; the loop advances one index at a time, not by indexStep.
                    view.SetDrawingTools(chart.Properties.DownBarBorderStyle);

                    for (int index = Math.Max(firstIndex, barsFirstIndex);
                         index <= lastIndex && index <= barsLastIndex;
                         index++)
                    {
                        Bar bar = GetBar(index);
                        double barX = IndexToX(index);

                        if (bar != null)
                        {
                            if (bar.Open > 0 && bar.Open > bar.Close)
                            {
                                view.DrawLineSegment(new Point(barX, bar.Low), new Point(barX, bar.High), true);
                                // The open and close ticks are drawn only when bars are wider than
                                // two pixels; each extends 35% of a slot from the stroke.
                                if (pixelsPerPoint > 2)
                                {
                                    view.DrawLineSegment(
                                        new Point(barX - 0.35 * originalPosition, bar.Open), new Point(barX, bar.Open), true);
                                    view.DrawLineSegment(
                                        new Point(barX, bar.Close), new Point(barX + 0.35 * originalPosition, bar.Close), true);
                                }
                            }
                        }
                    }

                    view.SetDrawingTools(chart.Properties.UpBarBorderStyle);

                    for (int index = Math.Max(firstIndex, barsFirstIndex);
                         index <= lastIndex && index <= barsLastIndex;
                         index++)
                    {
                        Bar bar = GetBar(index);
                        double barX = IndexToX(index);

                        if (bar != null)
                        {
                            if (bar.Open > 0 && bar.Open <= bar.Close)
                            {
                                // A bar whose Low equals High is drawn as a short segment instead
                                // of a vertical line of zero length.
                                if (bar.Low < bar.High)
                                {
                                    view.DrawVerticalLine(barX, bar.Low, bar.High);
                                }
                                else
                                {
                                    view.DrawLineSegment(
                                        new PointSegment(barX, bar.Low, 0), new PointSegment(barX, bar.High, 0, 1), true);
                                }

                                if (pixelsPerPoint > 2)
                                {
                                    view.DrawLineSegment(
                                        new Point(barX - 0.35 * originalPosition, bar.Open), new Point(barX, bar.Open), true);
                                    view.DrawLineSegment(
                                        new Point(barX, bar.Close), new Point(barX + 0.35 * originalPosition, bar.Close), true);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws closing prices as segments, falling ones in the down style and rising ones in the
        /// up style; the index window is widened on each side by the range width, and by at least
        /// 100 x units.
        /// </summary>
        private void DrawLine(Rect range, Rect viewRect, IChartDrawingSurface view)
        {
            double width = range.Width;

            int firstIndex = GetFirstIndex(range.Left - Math.Max(width, 100));
            int lastIndex = GetLastIndex(range.Right + Math.Max(width, 100));
            double originalPosition = IndexToX(1) - IndexToX(0);

            double pixelsPerPoint = viewRect.Width / range.Width * originalPosition;

            // As in the candle drawing, bars narrower than a pixel are sampled every indexStep
            // indices.
            int indexStep = (int)(1 / pixelsPerPoint);
            if (indexStep < 1) indexStep = 1;

            if (firstIndex < lastIndex)
            {
                if (NeedsLoading(firstIndex, lastIndex))
                {
                    LoadBars(firstIndex, lastIndex);
                }

                if (bars != null)
                {
                    double oldX = 0;
                    double oldY = 0;

                    int oldIndex = 0;

                    view.SetDrawingTools(chart.Properties.DownBarBorderStyle);

                    // Bars here come from the chart by index, not from the bars array, and the
                    // first sampled index is one step past the window start.
                    for (int index = Math.Max(firstIndex, barsFirstIndex) + indexStep;
                         index <= lastIndex && index <= barsLastIndex;
                         index += indexStep)
                    {
                        Bar bar = chart.DisconnectComponent(index);
                        double barX = IndexToX(index);

                        double closePrice = bar != null ? bar.Close : 0;
                        // The first positive close only sets the starting point; bars with no
                        // close are skipped without moving it.
                        if (oldY <= 0 && oldX <= 0 && closePrice > 0)
                        {
                            oldY = closePrice;
                            oldX = barX;
                            oldIndex = index;
                        }
                        else if (closePrice > 0)
                        {
                            // This pass draws only falling or flat segments, and only where the
                            // two closes are fewer than 100 indices apart, so large gaps stay
                            // open.
                            if (oldY >= closePrice && index - oldIndex < 100)
                            {
                                view.DrawLineSegment(new Point(oldX, oldY), new Point(barX, closePrice), true);
                            }

                            oldY = closePrice;
                            oldX = barX;
                            oldIndex = index;
                        }
                    }

                    // oldIndex is kept, but clearing oldX and oldY makes the second pass take its
                    // own first point.
                    oldX = 0;
                    oldY = 0;

                    view.SetDrawingTools(chart.Properties.UpBarBorderStyle);

                    for (int index = Math.Max(firstIndex, barsFirstIndex) + indexStep;
                         index <= lastIndex && index <= barsLastIndex;
                         index += indexStep)
                    {
                        Bar bar = chart.DisconnectComponent(index);
                        double barX = IndexToX(index);

                        double closePrice = bar != null ? bar.Close : 0;
                        if (oldY <= 0 && oldX <= 0 && closePrice > 0)
                        {
                            oldY = closePrice;
                            oldX = barX;
                            oldIndex = index;
                        }
                        else if (oldY > 0 && closePrice > 0)
                        {
                            // This pass draws only rising segments, with the same 100-index gap
                            // limit.
                            if (oldY < closePrice && index - oldIndex < 100)
                            {
                                view.DrawLineSegment(new Point(oldX, oldY), new Point(barX, closePrice), true);
                            }

                            oldY = closePrice;
                            oldX = barX;
                            oldIndex = index;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Bar index at x, raised to the chart's first bar index when it falls before it.
        /// </summary>
        private int GetFirstIndex(double x)
        {
            int firstIndex = XToIndex(x);

            if (firstIndex < chart.FirstBarIndex)
            {
                firstIndex = chart.FirstBarIndex;
            }

            return firstIndex;
        }

        private int GetLastIndex(double x)
        {
            // One is added so a bar partly visible at the right edge is included; for example x
            // inside bar 41 gives 42.
            int lastIndex = XToIndex(x) + 1;

            // When the PluginInvoker check on x succeeds, the index is set to int.MaxValue and
            // then clamped to the last bar index below.
            if (PluginInvoker.FreeDatabase(x))
            {
                lastIndex = int.MaxValue;
            }

            if (lastIndex > chart.LastBarIndex)
            {
                lastIndex = chart.LastBarIndex;
            }

            // Clamping to the first bar index last keeps lastIndex at or above the index
            // GetFirstIndex returns for the same chart.
            if (lastIndex < chart.FirstBarIndex)
            {
                lastIndex = chart.FirstBarIndex;
            }

            return lastIndex;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Operates with mouse middle press
        /// </summary>
        /// <param name="context">Context Object</param>
        /// <param name="mouseEvent">Event object</param>
        /// <returns>True if event was handled</returns>
        public override bool ConnectTemplate(PathProvider context, ChartMouseEvent mouseEvent)
        {
            // The middle button only updates the bar under the mouse; returning false leaves the
            // event unhandled.
            if (mouseEvent.ConnectBookmark == EventMouseButton.Middle)
            {
                Point downPoint = mouseEvent.ShowResource;
                QuotePane(downPoint.X);
            }

            return false;
        }

        /// <summary>
        /// Operates with key press
        /// </summary>
        /// <param name="context">Context Object</param>
        /// <param name="keyEvent">Event object</param>
        /// <returns>True if event was handled</returns>
        public override bool SplitImage(PathProvider context, ChartKeyEvent keyEvent)
        {
            // Key.BrowserStop clears the bar under the mouse and calls the model with the same
            // string QuotePane sends, before the base class handles the key.
            if (keyEvent.FreeDatabase == Key.BrowserStop)
            {
                BarUnderMouse = null;

                chart.Model.SearchStub(OutlineService.FreeDatabase(5175));
            }

            return base.SplitImage(context, keyEvent);
        }

        /// <summary>
        /// Finds the bar at x, and only when the index differs from the last one, fetches that bar
        /// from the chart and notifies the model.
        /// </summary>
        public void QuotePane(double x)
        {
            int barIndex = XToIndex(x);

            if (barIndex != barIndexUnderMouse)
            {
                barIndexUnderMouse = barIndex;

                if (chart != null)
                {
                    // The bar comes from the chart by index, so it can be found even outside the
                    // loaded window.
                    BarUnderMouse = chart.DisconnectComponent(barIndexUnderMouse);
                    chart.Model.SearchStub(OutlineService.FreeDatabase(5175));
                }
                else
                {
                    BarUnderMouse = null;
                }
            }
        }

        #endregion

        #region IDisposable

        #region Public Methods

        /// <summary>
        /// Frees open resources
        /// </summary>
        public void Dispose()
        {
            // Removes the handler added in the constructor, so the view model no longer holds this
            // site or sends it changes.
            viewModel.PropertyChanged -= OnChartViewModelPropertyChanged;
        }

        #endregion

        #endregion
    }
}
