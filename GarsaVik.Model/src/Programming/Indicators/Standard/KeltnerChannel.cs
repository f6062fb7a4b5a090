/*
 * Draws a channel on the price chart. The middle line is the simple average of the chosen price
 * over Period. Half the band width is the simple average of each bar's high-low range over the
 * same Period, multiplied by Deviation. Init creates the private range series, which Calculate
 * fills one bar at a time before averaging it, so Init must run before Calculate. All three lines
 * are written Shift bars away from the bar they were computed for.
 */
using GarsaVik.Model.Client.ResourcesLocalization;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Вывод на график индикатора KeltnerChannel.
    /// </summary>
    [LocalizableIndicator(
        "KeltnerChannel_Name", 
        "KeltnerChannel_Description", 
        typeof(IndicatorResources),
        LevelsAllowed = false,
        Location = IndicatorLocation.Chart)]
    public sealed class KeltnerChannel : Indicator
    {
        /// <summary>
        /// Период усреднения.
        /// </summary>
        [LocalizableParameter(
            "Indicator_Parameter_Period", 
            typeof(IndicatorResources), 
            DefaultValue = 10, MinValue = 1)]
        public int Period { get; set; }

        /// <summary>
        /// Сдвиг индикатора относительно графика цены.
        /// </summary>
        [LocalizableParameter(
            "Indicator_Parameter_Shift",
            typeof(IndicatorResources),
            MaxValue = 1000, 
            DefaultValue = 0, MinValue = -1000)]
        public int Shift { get; set; }

        /// <summary>
        /// Аномалия соотношения.
        /// </summary>
        [LocalizableParameter(
            "KeltnerChannel_Parameter_Deviation",
            typeof(IndicatorResources),
            MaxValue = 100d,
            DefaultValue = 1d, MinValue = 0.1, Mask = "F1", Increment = 0.1)]
        public double Deviation { get; set; }

        /// <summary>
        /// Ценовой режим.
        /// </summary>
        [LocalizableParameter(
            "Indicator_Parameter_PriceMode", 
            typeof(IndicatorResources),
            DefaultValue = PriceMode.Typical)]
        public PriceMode AppliedPrice { get; set; }

        /// <summary>
        ///  Верхняя кривая.
        /// </summary>
        [LocalizableSeries(
            "KeltnerChannel_Series_Upper",
            typeof(IndicatorResources),
            Color = Color.Blue)]
        public IIndicatorSeries UpperSeries { get; set; }
        
        /// <summary>
        /// Нижняя кривая.
        /// </summary>
        [LocalizableSeries(
            "KeltnerChannel_Series_Lower",
            typeof(IndicatorResources),
            Color = Color.Blue)]
        public IIndicatorSeries LowerSeries { get; set; }
        
        /// <summary>
        /// Средняя кривая.
        /// </summary>
        [LocalizableSeries(
            "KeltnerChannel_Series_Middle",
            typeof(IndicatorResources),
            Color = Color.Red)]
        public IIndicatorSeries MiddleSeries { get; set; }

        /// <inheritdoc />
        protected override int TotalPeriod
        {
            get { return Period; }
        }

        /// <inheritdoc />
        protected override bool DependsOnPreviousData
        {
            get { return true; }
        }

        /// <summary>
        /// Per-bar high minus low; only Calculate writes it, one index at a time.
        /// </summary>
        private ISeries<double> _hlValues;

        /// <inheritdoc />
        protected override void Init()
        {
            _hlValues = CreateSeries<double>();
        }

        /// <inheritdoc />
        protected override void Calculate(int index)
        {
            var bar = Bars[index];
            // The range is stored before averaging, so the value at index is already in the series
            // when Sma reads it.
            _hlValues[index] = bar.High - bar.Low;

            var smaValue = Series.Sma(index, Period, AppliedPrice);
            var sma2Value = Series.Sma(_hlValues, index, Period);
            // Example: an average range of 0.0040 with Deviation 1.5 gives delta 0.0060. A middle
            // of 1.2000 then yields an upper line at 1.2060 and a lower line at 1.1940.
            var delta = sma2Value * Deviation;

            // A positive Shift writes to a later index and a negative one to an earlier index;
            // with Shift = -2, bar 50's values land at 48.
            MiddleSeries[index + Shift] = smaValue;
            UpperSeries[index + Shift] = smaValue + delta;
            LowerSeries[index + Shift] = smaValue - delta;
        }
    }
}
