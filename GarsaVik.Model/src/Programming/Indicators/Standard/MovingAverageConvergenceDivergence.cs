/*
 * Computes MACD as the fast EMA minus the slow EMA of the chosen price, plus a signal line that is
 * the simple average of the MACD series over SmaPeriod, shown in a separate window. The signal
 * reads SeriesMacd, including the value just written at index, so the two lines must be computed
 * in this order.
 */
using System;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.ResourcesLocalization;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Вывод на график индикатора MACD.
    /// </summary>
    [LocalizableIndicator(
        "MACD_Name", 
        "MACD_Description", 
        typeof (IndicatorResources),
        LevelsAllowed = true,
        Location = IndicatorLocation.SeparateWindow,
        Precision = 5)]
    public class MovingAverageConvergenceDivergence : Indicator
    {
        /// <summary>
        /// Период быстрой EMA.
        /// </summary>
        [LocalizableParameter(
            "MACD_Parameter_FastEMAPeriod", 
            typeof(IndicatorResources), 
            DefaultValue = 12, MinValue = 1)]
        public int FastEmaPeriod { get; set; }

        /// <summary>
        /// Период медленной EMA.
        /// </summary>
        [LocalizableParameter(
            "MACD_Parameter_SlowEMAPeriod", 
            typeof(IndicatorResources), 
            DefaultValue = 26, MinValue = 1)]
        public int SlowEmaPeriod { get; set; }

        /// <summary>
        /// Период SMA для линии сигнала.
        /// </summary>
        [LocalizableParameter(
            "MACD_Parameter_SMAPeriod",
            typeof(IndicatorResources),
            DefaultValue = 9, MinValue = 1)]
        public int SmaPeriod { get; set; }

        /// <summary>
        /// Режим цены.
        /// </summary>
        [LocalizableParameter(
            "Indicator_Parameter_PriceMode",
            typeof(IndicatorResources), 
            DefaultValue = PriceMode.Close)]
        public PriceMode AppliedPrice { get; set; }

        /// <summary>
        /// MACD.
        /// </summary>
        [MovingAverageSeries]
        [LocalizableSeries(
            "MACD_Series_Main",
            typeof(IndicatorResources),
            Color = Color.Silver, Style = SeriesStyle.Histogram)]
        public IIndicatorSeries SeriesMacd { get; set; }
        /// <summary>
        /// Сигнальная линия.
        /// </summary>
        [LocalizableSeries(
            "MACD_Series_Signal",
            typeof(IndicatorResources),
            DashStyle = LineDashStyle.Dash)]
        public IIndicatorSeries SeriesSignal { get; set; }

        /// <inheritdoc />
        protected override int TotalPeriod
        {
            // The larger of the two EMA periods, 26 with the defaults; SmaPeriod is not included.
            get { return Math.Max(SlowEmaPeriod, FastEmaPeriod); }
        }

        /// <inheritdoc />
        protected override bool DependsOnPreviousData
        {
            get { return true; }
        }

        /// <inheritdoc />
        protected override void Calculate(int index)
        {
            // Example: a fast EMA of 1.2050 and a slow EMA of 1.2030 give 0.0020. The indicator
            // attribute sets a precision of 5 digits, enough for values this small.
            SeriesMacd[index] = Series.Ema(index, FastEmaPeriod, AppliedPrice) - Series.Ema(index, SlowEmaPeriod, AppliedPrice);
            // Averages the MACD values already stored in the displayed series, ending with the one
            // just written above.
            SeriesSignal[index] = Series.Sma(SeriesMacd, index, SmaPeriod);
        }
    }
}
