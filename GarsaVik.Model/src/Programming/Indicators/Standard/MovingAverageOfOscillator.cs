/*
 * Computes the oscillator of MACD: MACD minus its simple-average signal, drawn as a histogram.
 * Init creates a private series that holds the MACD values, so the signal can average them while
 * only the difference is displayed.
 */
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.ResourcesLocalization;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Вывод на график индикатора MovingAverageOfOscillator.
    /// </summary>
    [LocalizableIndicator(
        "MovingAverageOfOscillator_Name",
        "MovingAverageOfOscillator_Description", 
        typeof (IndicatorResources),         
        LevelsAllowed = true,
        Precision = 5)]
    public class MovingAverageOfOscillator : Indicator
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
        /// Период, по которому усредняется EMA.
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
        /// Показатель.
        /// </summary>
        [LocalizableSeries(
            "Indicator_Series_Main",
            typeof(IndicatorResources),
            Color = Color.Silver, Style = SeriesStyle.Histogram)]
        [MovingAverageSeries]
        public IIndicatorSeries SeriesMain { get; set; }

        /// <inheritdoc />
        protected override int TotalPeriod
        {
            // The larger of the two EMA periods, 26 with the defaults; SmaPeriod is not included.
            get { return System.Math.Max(SlowEmaPeriod, FastEmaPeriod); }
        }

        /// <inheritdoc />
        protected override bool DependsOnPreviousData
        {
            get { return true; }
        }

        /// <summary>
        /// Per-bar MACD values; they are kept only as input for the signal average and are not
        /// drawn.
        /// </summary>
        private ISeries<double> _seriesMacd;
        /// <inheritdoc />
        protected override void Init()
        {
            _seriesMacd = CreateSeries<double>();
        }

        /// <inheritdoc />
        protected override void Calculate(int index)
        {
            var macd = Series.Ema(index, FastEmaPeriod, AppliedPrice) - Series.Ema(index, SlowEmaPeriod, AppliedPrice);
            // Stored before Sma reads the series, so the current MACD is part of the average.
            _seriesMacd[index] = macd;

            var signal = Series.Sma(_seriesMacd, index, SmaPeriod);

            // Example: MACD 0.0020 with signal 0.0015 gives 0.0005. The bar is positive whenever
            // MACD is above its signal.
            SeriesMain[index] = macd - signal;
        }
    }
}
