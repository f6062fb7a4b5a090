/*
 * Draws smoothed candles on the chart. Each open is the midpoint of the previous smoothed candle's
 * open and close, and each close is the average of the bar's four prices. High and low are widened
 * to cover those two values.
 */
namespace GarsaVik.Model.Programming.Indicators.Standard {
    using GarsaVik.Model.Client.MarketData;
    using GarsaVik.Model.Client.ResourcesLocalization;

    [LocalizableIndicator("HeikenAshi_Name", "HeikenAshi_Description", typeof(IndicatorResources), LevelsAllowed = false, Location = IndicatorLocation.Chart)]
    public sealed class HeikenAshi : Indicator {
        /// <summary>
        /// HighSeries and LowSeries carry the wick ends and, unlike the open and close series, have
        /// no localized names.
        /// </summary>
        [Series(Style = SeriesStyle.BarHigh)]
        public IIndicatorSeries HighSeries;

        [Series(Style = SeriesStyle.BarLow)]
        public IIndicatorSeries LowSeries;

        [LocalizableSeries("HeikenAshi_OpenSeries", typeof(IndicatorResources), Color = Color.LightSeaGreen, Style = SeriesStyle.BarOpen)]
        public IIndicatorSeries OpenSeries { get; set; }

        [LocalizableSeries("HeikenAshi_CloseSeries", typeof(IndicatorResources), Color = Color.Firebrick, Style = SeriesStyle.BarClose)]
        public IIndicatorSeries CloseSeries { get; set; }

        protected override void Calculate(int index) {
            double open = (OpenSeries[index - 1] + CloseSeries[index - 1]) / 2d;
            // If the previous smoothed open or close is NaN, the open is seeded from the previous
            // real bar instead. An empty previous bar leaves this index unwritten.
            if (double.IsNaN(open)) {
                Bar previous = Bars[index - 1];
                if (previous.IsEmpty) {
                    return;
                }
                open = (previous.Open + previous.Close) / 2d;
            }
            Bar bar = Bars[index];
            // Example: a previous open of 1.2000 and close of 1.2010 give an open of 1.2005. A bar
            // with O 1.2010, H 1.2030, L 1.2000, C 1.2020 then gives close 1.2015, high 1.2030 and
            // low 1.2000.
            double close = (bar.Open + bar.Close + bar.Low + bar.High) / 4d;
            // Taking min and max with open and close keeps the body inside the wick even when the
            // smoothed open lies outside the real bar's range.
            double low = System.Math.Min(System.Math.Min(open, close), bar.Low);
            double high = System.Math.Max(System.Math.Max(open, close), bar.High);
            ((ISeries<double>)OpenSeries)[index] = open;
            ((ISeries<double>)CloseSeries)[index] = close;
            ((ISeries<double>)LowSeries)[index] = low;
            ((ISeries<double>)HighSeries)[index] = high;
        }
    }
}
