/*
 * Subtracts from each close a simple moving average of closes that ends Period / 2 + 1 bars
 * earlier, leaving the close's distance from that lagged average in MainSeries.
 */
namespace GarsaVik.Model.Programming.Indicators.Standard {
    using GarsaVik.Model.Client.ResourcesLocalization;

    [LocalizableIndicator("DetrendedPriceOscillator_Name", "DetrendedPriceOscillator_Description", typeof(IndicatorResources), LevelsAllowed = true, Precision = 5)]
    public sealed class DetrendedPriceOscillator : Indicator {
        [LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        [MovingAverageSeries]
        [LocalizableSeries("Indicator_Series_Main", typeof(IndicatorResources), Color = Color.Aqua)]
        public IIndicatorSeries MainSeries { get; set; }

        protected override int TotalPeriod {
            get { return Period; }
        }

        protected override void Calculate(int index) {
            // This is integer division: Period 14 and Period 15 both give a shift of 8, so the
            // average ends 8 bars back.
            int shift = Period / 2 + 1;
            double price = GetPrice(Bars[index], PriceMode.Close);
            double average = Series.Sma(index - shift, Period, PriceMode.Close);
            ((ISeries<double>)MainSeries)[index] = price - average;
        }
    }
}
