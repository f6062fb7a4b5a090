/*
 * Draws pivot levels on each chart bar from the previous bar of a larger period set by Range.
 * CheckReinit loads that bar series through GetCustomSeries, and reloads it when the period,
 * instrument or price type changes, disposing the old one. The range overload prepares the needed
 * bars of that series and runs the per-bar overload over a widened index span. The per-bar
 * overload maps the chart index to the larger period by time, reads the bar before it and applies
 * the formula chosen by PivotType. Nothing is computed when the chart timeframe, in minutes, is at
 * least Range.
 */
using System;
using System.ComponentModel;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development;
using GarsaVik.Model.Client.Drawing;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming.Indicators.ParameterUtils;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    [LocalizableIndicator("Pivot_Name", "Pivot_Description", typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
        LevelsAllowed = false, Location = IndicatorLocation.Chart)]
    public sealed class Pivot : Indicator
    {
        #region Custom declarations

        /// <summary>
        /// Null until the first series load, so the first CheckReinit that finds chart bars loads
        /// one.
        /// </summary>
        private PivotBarPeriod? _prevPeriod;
        private ISeries<Bar> _series;
        private Guid _instrumentId;
        private Period _period;
        private PriceType _priceType;

        /// <summary>
        /// Its numeric value is compared with the chart timeframe in minutes, and its name is
        /// parsed into the Period of the loaded series.
        /// </summary>
        [LocalizableParameter("Indicator_Parameter_Period",
            typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
            80,
            DefaultValue = 1440,
            MinValue = 1)]
        public PivotBarPeriod Range;

        [LocalizableParameter("Pivot_Method_Caption",
            typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
            89,
            DefaultValue = PivotType.Pivot)]
        public PivotType PivotType;

        /// <summary>
        /// Only the Camarilla method writes R4 and S4; the Tom DeMark method writes only the pivot,
        /// R1 and S1.
        /// </summary>
        [LocalizableSeries("Pivot_Resistance_Series_R4", typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
            Color = Color.Red, Style = SeriesStyle.ContinuousLine)]
        public IIndicatorSeries R4;

        [LocalizableSeries("Pivot_Resistance_Series_Upper", typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
            Color = Color.Red, Style = SeriesStyle.ContinuousLine)]
        public IIndicatorSeries R3;

        [LocalizableSeries("Pivot_Resistance_Series_Middle", typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
            Color = Color.Red, Style = SeriesStyle.ContinuousLine)]
        public IIndicatorSeries R2;

        [LocalizableSeries("Pivot_Resistance_Series_Lower", typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
            Color = Color.Red, Style = SeriesStyle.ContinuousLine)]
        public IIndicatorSeries R1;

        [LocalizableSeries("Pivot_Name", typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
            Color = Color.Blue, Style = SeriesStyle.ContinuousLine)]
        public IIndicatorSeries PivotSeries;

        [LocalizableSeries("Pivot_Support_Series_Upper", typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
            Color = Color.DarkGreen, Style = SeriesStyle.ContinuousLine)]
        public IIndicatorSeries S1;

        [LocalizableSeries("Pivot_Support_Series_Middle", typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
            Color = Color.DarkGreen, Style = SeriesStyle.ContinuousLine)]
        public IIndicatorSeries S2;

        [LocalizableSeries("Pivot_Support_Series_Lower", typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
            Color = Color.DarkGreen, Style = SeriesStyle.ContinuousLine)]
        public IIndicatorSeries S3;

        [LocalizableSeries("Pivot_Support_Series_S4", typeof(GarsaVik.Model.Client.ResourcesLocalization.IndicatorResources),
            Color = Color.DarkGreen, Style = SeriesStyle.ContinuousLine)]
        public IIndicatorSeries S4;
        #endregion

        public Pivot()
        {
        }

        /// <summary>
        /// With Range at 1440, a 60-minute chart gets levels and a 1440-minute chart gets none.
        /// </summary>
        private bool IsTimeframeGreaterOrEqualIndicatorRange {
            get { return this.Timeframe.ToMinutes() >= (int) Range; }
        }

        protected override void Calculate(int fromIndex, int toIndex)
        {
            if (IsTimeframeGreaterOrEqualIndicatorRange)
            {
                return;
            }
            CheckReinit();
            if (_series == null)
            {
                return;
            }
            {
                // The chart's index span is converted to the larger period, and its bars are
                // prepared from two bars earlier, floored at 0, which covers the previous bar the
                // per-bar step reads. Nothing is prepared when the span falls outside MaxRange.
                var mainRange = TransformRange(new IndexRange(fromIndex, toIndex), this.Timeframe, this._period);
                {
                    var range = ((IBarSeries)_series).MaxRange;
                    if (range.IsIncludes(mainRange))
                    {
                        ((IBarSeries)_series).PrepareRange(new IndexRange(mainRange.From >= 2 ? mainRange.From - 2 : 0, mainRange.To));
                    }
                }
            }
            // Widens the span by TotalPeriod on both sides, stops past the last chart bar and
            // skips corrupted bars.
            for (var i = fromIndex - TotalPeriod; i <= toIndex + TotalPeriod; i++)
            {
                if (i > Bars.Range.To)
                {
                    break;
                }
                if (IsCorruptedBar(i))
                {
                    continue;
                }
                Calculate(i);
            }
        }

        protected override void Calculate(int index)
        {
            if (IsTimeframeGreaterOrEqualIndicatorRange)
            {
                return;
            }
            CheckReinit();
            if (_series == null)
            {
                return;
            }
            // Round-trips the chart index through its time to get the larger period's index;
            // lowerIndex is the bar before it, so each chart bar uses the previous larger bar. An
            // empty bar leaves the outputs at this index unwritten.
            var mainIndex = TimeToIndex(IndexToTime(index, this.MainBarSeries.Period), this._period);
            var lowerIndex = mainIndex - 1;
            var bar = _series[lowerIndex];
            if (bar.IsEmpty)
            {
                return;
            }
            var h = bar.High;
            var l = bar.Low;
            var c = bar.Close;
            var o = bar.Open;
            switch (this.PivotType)
            {
                case PivotType.Pivot:
                    {
                        ClassicPivot(index, h, l, c);
                        break;
                    }
                case PivotType.WoodiePivotPoint:
                    {
                        WoodiePivotPoint(index, h, l, c);
                        break;
                    }
                case PivotType.Camarilla:
                    {
                        CamarillaPivot(index, h, l, c);
                        break;
                    }
                case PivotType.Fibonacci:
                    {
                        FibonacciPivot(index, h, l, c);
                        break;
                    }
                case PivotType.TomDemark:
                    {
                        TomDemarkPivot(index, h, l, c, o);
                        break;
                    }
            }
        }

        #region Custom methods

        /// <summary>
        /// Runs on every calculation and re-parses the Period from Range each time. With no chart
        /// bars it returns before loading, so on a first call _series stays null and the callers
        /// stop.
        /// </summary>
        private void CheckReinit()
        {
            Period.TryParse(Range.ToString(), out _period);
            if (MainBarSeries.Range.IsEmpty)
            {
                return;
            }
            if (!_prevPeriod.HasValue || _prevPeriod.Value != Range || _instrumentId != Instrument.Id || _priceType != MainBarSeries.PriceType)
            {
                if (_series != null)
                {
                    ((IBarSeries)_series).Dispose();
                }
                _series = GetCustomSeries(Instrument.Id, _period);
                _prevPeriod = Range;
                _instrumentId = Instrument.Id;
                _priceType = MainBarSeries.PriceType;
            }
        }

        /// <summary>
        /// R2 and S2 read back R1 and S1 from the output series, so those must be written first.
        /// Example: H=110, L=90, C=100 give PP 100, R1 110, S1 90, R2 120, S2 80, R3 130, S3 70.
        /// </summary>
        private void ClassicPivot(int i, double h, double l, double c)
        {
            var pp = (h + l + c) / 3d;
            ((ISeries<double>)PivotSeries)[i] = pp;
            ((ISeries<double>)R3)[i] = h + 2 * (pp - l);
            ((ISeries<double>)R1)[i] = 2 * pp - l;
            ((ISeries<double>)S1)[i] = 2 * pp - h;
            ((ISeries<double>)S3)[i] = l - 2 * (h - pp);
            ((ISeries<double>)R2)[i] = pp + (R1[i] - S1[i]);
            ((ISeries<double>)S2)[i] = pp - (R1[i] - S1[i]);
        }

        /// <summary>
        /// The close is weighted twice in the pivot, and R3 and S3 read back R1 and S1. Example:
        /// H=110, L=90, C=104 give PP 102, R1 114, R2 122, R3 134, S1 94, S2 82, S3 74.
        /// </summary>
        private void WoodiePivotPoint(int i, double h, double l, double c)
        {
            var range = h - l;
            var pp = (h + l + 2 * c) / 4d;
            ((ISeries<double>)PivotSeries)[i] = pp;
            ((ISeries<double>)R1)[i] = 2 * pp - l;
            ((ISeries<double>)R2)[i] = pp + range;
            ((ISeries<double>)R3)[i] = R1[i] + range;
            ((ISeries<double>)S1)[i] = 2 * pp - h;
            ((ISeries<double>)S2)[i] = pp - range;
            ((ISeries<double>)S3)[i] = S1[i] - range;
        }

        /// <summary>
        /// The pivot itself uses (H+L+C)/3, as the classic method does.
        /// </summary>
        private void CamarillaPivot(int i, double h, double l, double c)
        {
            // Levels are offsets from the close, not from the pivot. Example: C=100 with range 20
            // gives R3=105.5 and S4=89.
            var range = h - l;
            ((ISeries<double>)PivotSeries)[i] = (h + l + c) / 3d;
            ((ISeries<double>)R1)[i] = c + range * 1.1 / 12d;
            ((ISeries<double>)R2)[i] = c + range * 1.1 / 6d;
            ((ISeries<double>)R3)[i] = c + range * 1.1 / 4d;
            ((ISeries<double>)R4)[i] = c + range * 1.1 / 2d;
            ((ISeries<double>)S1)[i] = c - range * 1.1 / 12d;
            ((ISeries<double>)S2)[i] = c - range * 1.1 / 6d;
            ((ISeries<double>)S3)[i] = c - range * 1.1 / 4d;
            ((ISeries<double>)S4)[i] = c - range * 1.1 / 2d;
        }

        /// <summary>
        /// Levels are the pivot plus or minus 0.382, 0.618 and 1 times the bar range. Example:
        /// H=110, L=90, C=100 give R1 107.64, R2 112.36, R3 120 and S3 80.
        /// </summary>
        private void FibonacciPivot(int i, double h, double l, double c)
        {
            var range = h - l;
            var pp = (h + l + c) / 3d;
            ((ISeries<double>)PivotSeries)[i] = (h + l + c) / 3d;
            ((ISeries<double>)R1)[i] = pp + range * 0.382;
            ((ISeries<double>)R2)[i] = pp + range * 0.618;
            ((ISeries<double>)R3)[i] = pp + range;
            ((ISeries<double>)S1)[i] = pp - range * 0.382;
            ((ISeries<double>)S2)[i] = pp - range * 0.618;
            ((ISeries<double>)S3)[i] = pp - range;
        }

        /// <summary>
        /// Example: H=110, L=90, O=100, C=105 give X=415, so the pivot is 103.75, R1 117.5 and S1
        /// 97.5.
        /// </summary>
        private void TomDemarkPivot(int i, double h, double l, double c, double o)
        {
            var x = GetXValue(h, l, c, o);
            ((ISeries<double>)PivotSeries)[i] = x / 4d;
            ((ISeries<double>)R1)[i] = x / 2d - l;
            ((ISeries<double>)S1)[i] = x / 2d - h;
        }

        /// <summary>
        /// Double.Epsilon is the smallest positive double, so the third test holds only when c
        /// equals o; a NaN close or open fails all three tests and reaches the throw.
        /// </summary>
        private static double GetXValue(double h, double l, double c, double o)
        {
            if (c < o) return h + 2d * l + c;
            if (c > o) return 2d * h + l + c;
            if (Math.Abs(c - o) < Double.Epsilon) return h + l + 2d * c;
            throw new ArgumentException("invalid arguments");
        }
        #endregion
    }
}
