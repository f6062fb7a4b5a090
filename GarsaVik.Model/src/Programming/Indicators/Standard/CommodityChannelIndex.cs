/*
 * Computes a commodity channel index in batches over a range of bars. For each bar it stores a
 * simple moving average of the chosen price and the mean absolute deviation of the last Period
 * prices from it, scaled by 0.015. It also stores the price's distance from that average, then
 * divides the distance by the scaled deviation into MainSeries. The passes run one after another
 * over the same indexes, and each later pass reads what earlier ones wrote, so their order must
 * stay.
 */
namespace GarsaVik.Model.Programming.Indicators.Standard {
    using GarsaVik.Model.Client.ResourcesLocalization;

    [LocalizableIndicatorLevel(100d, "Indicator_Level_Max", typeof(IndicatorResources))]
    [LocalizableIndicator("CommodityChannelIndex_Name", "CommodityChannelIndex_Description", typeof(IndicatorResources), Location = IndicatorLocation.SeparateWindow, LevelsAllowed = true, Precision = 1)]
    [LocalizableIndicatorLevel(-100d, "Indicator_Level_Min", typeof(IndicatorResources))]
    public class CommodityChannelIndex : Indicator {
        /// <summary>
        /// Mean deviation multiplied by 0.015, used as the divisor of the final ratio.
        /// </summary>
        private ISeries<double> _devValues;
        private ISeries<double> _relValues;
        private ISeries<double> _maValues;

        [LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        [LocalizableParameter("Indicator_Parameter_PriceMode", typeof(IndicatorResources), DefaultValue = GarsaVik.Model.Programming.Indicators.PriceMode.Typical)]
        public PriceMode PriceMode { get; set; }

        [LocalizableSeries("Indicator_Series_Main", typeof(IndicatorResources), Color = Color.DarkKhaki, Style = SeriesStyle.Line)]
        [MovingAverageSeries]
        public IIndicatorSeries MainSeries { get; set; }

        protected override bool DependsOnPreviousData {
            get { return true; }
        }

        protected override int TotalPeriod {
            get { return Period; }
        }

        protected override void Init() {
            _devValues = this.CreateSeries<double>();
            _relValues = this.CreateSeries<double>();
            _maValues = this.CreateSeries<double>();
        }

        protected override void Calculate(int fromIndex, int toIndex) {
            // Each pass runs Period bars past toIndex, stopping at the last available bar, so
            // values just after the requested range are refreshed as well.
            for (int index = fromIndex; index <= toIndex + Period && index <= Bars.Range.To; index++) {
                _maValues[index] = Series.Sma(index, Period, PriceMode);
            }

            // Multiplying the deviation sum by 0.015 / Period gives mean deviation times 0.015.
            // With Period 14, a sum of 0.0140 becomes 0.000015.
            double factor = 0.015 / Period;
            for (int index = fromIndex; index <= toIndex + Period && index <= Bars.Range.To; index++) {
                double sum = 0d;
                for (int i = index - Period + 1; i <= index; i++) {
                    double price = GetPrice(Bars[i], PriceMode);
                    // NaN prices are left out of the sum, yet the divisor stays Period.
                    if (!double.IsNaN(price)) {
                        sum += System.Math.Abs(price - _maValues[index]);
                    }
                }
                _devValues[index] = sum * factor;
            }

            for (int index = fromIndex; index <= toIndex + Period && index <= Bars.Range.To; index++) {
                double price = GetPrice(Bars[index], PriceMode);
                _relValues[index] = price - _maValues[index];
            }

            // Example: price 1.2030, average 1.2000 and scaled deviation 0.000015 give 0.0030 /
            // 0.000015 = 200, above the +100 level.
            for (int index = fromIndex; index <= toIndex + Period && index <= Bars.Range.To; index++) {
                ((ISeries<double>)MainSeries)[index] = _relValues[index] / _devValues[index];
            }

            for (int index = fromIndex; index <= toIndex && index <= Bars.Range.To; index++) {
                IsCorruptedBar(index);
            }
        }
    }
}
