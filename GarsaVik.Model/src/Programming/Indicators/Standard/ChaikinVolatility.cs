/*
 * Measures how fast bar ranges widen or narrow. Each non-empty bar's high minus low is stored and
 * smoothed with an EMA of EmaPeriod. The result is compared with the same EMA taken Period bars
 * earlier, and the percentage change goes to MainSeries.
 */
namespace GarsaVik.Model.Programming.Indicators.Standard {
    using GarsaVik.Model.Client.MarketData;
    using GarsaVik.Model.Client.ResourcesLocalization;

    [LocalizableIndicator("ChaikinVolatility_Name", "ChaikinVolatility_Description", typeof(IndicatorResources), LevelsAllowed = true, Precision = 0)]
    public sealed class ChaikinVolatility : Indicator {
        /// <summary>
        /// Holds the raw high minus low of each non-empty bar; both EMAs read from it, so earlier
        /// indexes must already have been calculated.
        /// </summary>
        private ISeries<double> _hlValues;

        [LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), DefaultValue = 10, MinValue = 1)]
        public int Period { get; set; }

        [LocalizableParameter("ChaikinVolatility_Parameter_EmaPeriod", typeof(IndicatorResources), DefaultValue = 3, MinValue = 1)]
        public int EmaPeriod { get; set; }

        [MovingAverageSeries]
        [LocalizableSeries("Indicator_Series_Main", typeof(IndicatorResources), Color = Color.Blue)]
        public IIndicatorSeries MainSeries { get; set; }

        protected override int TotalPeriod {
            get { return Period; }
        }

        protected override bool DependsOnPreviousData {
            get { return true; }
        }

        protected override void Init() {
            _hlValues = this.CreateSeries<double>();
        }

        protected override void Calculate(int index) {
            Bar bar = Bars[index];
            // An empty bar stores no range and writes no value at its index.
            if (bar.IsEmpty) {
                return;
            }
            _hlValues[index] = bar.High - bar.Low;
            double current = Series.Ema(_hlValues, index, EmaPeriod);
            // Until enough history exists, the EMA Period bars back is NaN and the bar gets 100.
            // Example: an EMA of 12 now and 10 then gives (12 - 10) / 10 * 100 = 20, with 100 as
            // the fallback handed to ValueOrDefault.
            double previous = Series.Ema(_hlValues, index - Period, EmaPeriod);
            if (double.IsNaN(previous)) {
                ((ISeries<double>)MainSeries)[index] = 100d;
                return;
            }
            ((ISeries<double>)MainSeries)[index] = ValueOrDefault((current - previous) / previous * 100d, 100d);
        }
    }
}
