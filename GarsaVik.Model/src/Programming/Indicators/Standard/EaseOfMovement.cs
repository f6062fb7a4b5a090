/*
 * Relates price movement to activity. Each bar's midpoint shift from the previous bar is divided
 * by ticks per unit of range, scaled by Multiplier, and stored in _eomValues. MainSeries is a
 * simple moving average of these stored values over Period.
 */
namespace GarsaVik.Model.Programming.Indicators.Standard {
    using GarsaVik.Model.Client.MarketData;
    using GarsaVik.Model.Client.ResourcesLocalization;

    [LocalizableIndicator("EaseOfMovement_Name", "EaseOfMovement_Description", typeof(IndicatorResources), LevelsAllowed = false, Precision = 5)]
    public sealed class EaseOfMovement : Indicator {
        private ISeries<double> _eomValues;

        [LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        [LocalizableParameter("EaseOfMovement_Parameter_Multiplier", typeof(IndicatorResources), MaxValue = int.MaxValue, DefaultValue = 1000000, MinValue = 1, Increment = 1000)]
        public int Multiplier { get; set; }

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
            _eomValues = this.CreateSeries<double>();
        }

        protected override void Calculate(int index) {
            Bar current = Bars[index];
            Bar previous = Bars[index - 1];
            // When either bar is empty the raw value at index stays unset, but the average is
            // still written from the values around it.
            if (!current.IsEmpty && !previous.IsEmpty) {
                double midpointMove = (current.Low + current.High - previous.Low - previous.High) / 2d;
                // Example: a midpoint move of 0.0010 on a 0.0010-wide bar with 50 ticks gives
                // 0.0010 / (50 / 0.0010) = 0.00000002. A Multiplier of 1000000 turns that into
                // 0.02.
                double value = midpointMove / (current.TickCount / (current.High - current.Low));
                _eomValues[index] = value * Multiplier;
            }
            ((ISeries<double>)MainSeries)[index] = ValueOrDefault(Series.Sma(_eomValues, index, Period), 0d);
        }
    }
}
