/*
 * Marks local extremes. A bar gets a top mark at its high when it has the highest high among the
 * Range bars on each side. It gets a bottom mark at its low when it has the lowest low in that
 * window.
 */
namespace GarsaVik.Model.Programming.Indicators.Standard {
    using GarsaVik.Model.Client.MarketData;
    using GarsaVik.Model.Client.ResourcesLocalization;

    [LocalizableIndicator("Fractals_Name", "Fractals_Description", typeof(IndicatorResources), LevelsAllowed = false, Location = IndicatorLocation.Chart)]
    public sealed class Fractals : Indicator {
        [LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), DefaultValue = 3, MinValue = 1)]
        public int Range { get; set; }

        [LocalizableSeries("Fractals_Series_Top", typeof(IndicatorResources), CharCode = CharCode.Lozenge, Style = SeriesStyle.Chars, PixelShift = -16)]
        public IIndicatorSeries TopSeries { get; set; }

        [LocalizableSeries("Fractals_Series_Bottom", typeof(IndicatorResources), CharCode = CharCode.Lozenge, Style = SeriesStyle.Chars, PixelShift = 20)]
        public IIndicatorSeries BottomSeries { get; set; }

        protected override int TotalPeriod {
            get { return Range; }
        }

        protected override bool DependsOnPreviousData {
            get { return true; }
        }

        protected override void Calculate(int index) {
            // The clear runs before the early return, so it applies even to bars whose bars to the
            // right don't exist yet.
            ClearAtIndex(index);
            int lastIndex = index + Range;
            // A bar is judged only when index + Range is still below the last bar, so every bar of
            // its window exists.
            if (lastIndex >= Bars.Range.To) {
                return;
            }
            // Range 3 gives a 7-bar window ending at index + 3, which puts index in its middle;
            // one bar can get both marks.
            int window = Range * 2 + 1;
            Bar bar = Bars[index];
            int highestIndex = Series.Highest(lastIndex, window, PriceMode.High);
            if (highestIndex == index) {
                ((ISeries<double>)TopSeries)[index] = bar.High;
            }
            int lowestIndex = Series.Lowest(lastIndex, window, PriceMode.Low);
            if (lowestIndex == index) {
                ((ISeries<double>)BottomSeries)[index] = bar.Low;
            }
        }
    }
}
