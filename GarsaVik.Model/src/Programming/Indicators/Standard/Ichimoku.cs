/*
 * Computes the Ichimoku lines for a recalculated range of bars and draws them on the price chart.
 * Calculate visits each non-empty bar. For each one it asks Calc for the midpoint of the highest
 * high and lowest low over three lookback windows. The conversion and base lines are written at
 * the bar itself. Both leading spans are written KijunSen bars ahead, and the bar's close is
 * written KijunSen bars behind as the lagging line. Because values land at shifted indices, the
 * loop runs past toIndex so that points depending on the recalculated bars are refreshed as well.
 */
using System;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.ResourcesLocalization;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Вывод на график индикатора Ишимоку.
    /// </summary>
    [LocalizableIndicator(
        "Ichimoku_Name",
        "Ichimoku_Description",
        typeof (IndicatorResources),
        LevelsAllowed = false,
        Location = IndicatorLocation.Chart)]
    public class Ichimoku : Indicator
    {
        /// <summary>
        /// Количество периодов, используемых для расчета Linea de Conversion.
        /// </summary>
        [LocalizableParameter(
            "Ichimoku_Parameter_TankanSen",
            typeof(IndicatorResources),
            DefaultValue = 9, MinValue = 1)]
        public int TankanSen { get; set; }

        /// <summary>
        /// Количество периодов, используемых для расчета Linea Base.
        /// </summary>
        [LocalizableParameter(
            "Ichimoku_Parameter_KijunSen",
            typeof(IndicatorResources),
            DefaultValue = 26, MinValue = 1)]
        public int KijunSen { get; set; }
        
        /// <summary>
        /// Количество периодов, используемых для расчета Senkou Span B.
        /// </summary>
        [LocalizableParameter(
            "Ichimoku_Parameter_SenkouSpan",
            typeof(IndicatorResources),
            DefaultValue = 52, MinValue = 1)]
        public int SenkouSpan { get; set; }

        /// <summary>
        /// Линия Linea de Conversion Tenkan-sen(конверсионная линия).
        /// </summary>
        [LocalizableSeries(
            "Ichimoku_Series_TankanSen",
            typeof(IndicatorResources), Color = Color.Red)]
        public IIndicatorSeries TankanSenSeries { get; set; }

        /// <summary>
        /// Линия Linea de Base Kijun-sen(базовая линия).
        /// </summary>
        [LocalizableSeries(
            "Ichimoku_Series_KijunSen",
            typeof(IndicatorResources), Color = Color.Blue)]
        public IIndicatorSeries KijunSenSeries { get; set; }

        /// <summary>
        /// Линия Chinkou Span(запаздывающий индикатор).
        /// </summary>
        [LocalizableSeries(
            "Ichimoku_Series_ChinkouSpan",
            typeof(IndicatorResources), Color = Color.Lime)]
        public IIndicatorSeries ChinkouSpan { get; set; }

        /// <summary>
        /// Линия Senkou Span A(Ведущий диапазон А).
        /// </summary>
        [LocalizableSeries(
            "Ichimoku_Series_UpKumo",
            typeof(IndicatorResources), 
            Color = Color.DarkKhaki, DashStyle = LineDashStyle.Dot, Style = SeriesStyle.Cloud)]
        public IIndicatorSeries SenkouSpanASeries { get; set; }

        /// <summary>
        /// Линия Senkou Span B(Ведущий диапазон В).
        /// </summary>
        [LocalizableSeries(
            "Ichimoku_Series_DownKumo",
            typeof(IndicatorResources),
            Color = Color.SkyBlue, DashStyle = LineDashStyle.Dot, Style = SeriesStyle.Cloud)]
        public IIndicatorSeries SenkouSpanBSeries { get; set; }

        /// <inheritdoc />
        protected override int TotalPeriod
        {
            // The largest of the three windows; with the defaults 9, 26 and 52 this is 52, the
            // Senkou Span B window.
            get { return Math.Max(TankanSen, Math.Max(KijunSen, SenkouSpan)); }
        }

        /// <inheritdoc />
        protected override bool DependsOnPreviousData
        {
            get { return true; }
        }

        /// <inheritdoc />
        protected override void Calculate(int fromIndex, int toIndex)
        {
            // How far past toIndex the loop reaches: the larger of the conversion and base
            // windows, which is 26 with the defaults.
            var maxHistoryStockTimeframe = Math.Max(TankanSen, KijunSen);

            // The loop stops at whichever comes first, toIndex plus the extra reach or the last
            // bar. For example, fromIndex = toIndex = 100 with the defaults visits bars 100
            // through 126, if that many bars exist.
            for (var i = fromIndex; i <= toIndex + maxHistoryStockTimeframe && i <= Bars.Range.To; i++)
            {
                var bar = Bars[i];
                // Empty bars are skipped entirely, so nothing is written at any of their shifted
                // slots.
                if (!bar.IsEmpty)
                {
                    var tankanSenValue = Calc(i, TankanSen);
                    var kijunSenValue = Calc(i, KijunSen);

                    TankanSenSeries[i] = tankanSenValue;
                    KijunSenSeries[i] = kijunSenValue;
                    // Senkou Span A is the mean of the two lines, placed KijunSen bars ahead. If
                    // either input is zero, negative or NaN (NaN > 0 is false), 0 is written
                    // instead. Example: 1.10 and 1.20 give 1.15 at i + 26.
                    SenkouSpanASeries[i + KijunSen] = tankanSenValue > 0 && kijunSenValue > 0 ? (tankanSenValue + kijunSenValue) / 2 : 0;
                    // Senkou Span B uses the longest window and is shifted ahead by the same
                    // KijunSen, not by its own period.
                    SenkouSpanBSeries[i + KijunSen] = Calc(i, SenkouSpan);
                    // Lagging line: with the defaults, the close of bar 100 is stored at index 74.
                    ChinkouSpan[i - KijunSen] = bar.Close;
                }
            }
        }

        /// <summary>
        /// Scans index - period through index inclusive, which is period + 1 bars, counting only
        /// bars with a positive close. Returns the midpoint of the highest high and lowest low
        /// among them, or NaN when no bar counts or either extreme is not positive.
        /// </summary>
        private double Calc(int index, int period)
        {
            double maxrZ = 0, minRz = 0;
            var validValCount = 0;
            for (var i = index - period; i <= index; i++)
            {
                var bar = Bars[i];
                if (bar.Close > 0)
                {
                    // The first counted bar seeds both extremes, so the initial zeros never take
                    // part in Min or Max.
                    if (validValCount == 0)
                    {
                        minRz = bar.Low;
                        maxrZ = bar.High;
                    }
                    else
                    {
                        minRz = Math.Min(minRz, bar.Low);
                        maxrZ = Math.Max(maxrZ, bar.High);
                    }
                    validValCount++;
                }
            }
            // Example: counted highs 1.30 and 1.25 with lows 1.10 and 1.15 give (1.30 + 1.10) / 2
            // = 1.20.
            if (validValCount == 0 || minRz <= 0 || maxrZ <= 0)
                return double.NaN;
            return (maxrZ + minRz) / 2;
        }
    }
}
