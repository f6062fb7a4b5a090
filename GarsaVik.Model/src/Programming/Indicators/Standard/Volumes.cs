/*
 * Plots each bar's tick count as a histogram split over two series. A bar goes to SeriesUp when
 * its count is greater than the previous bar's plotted value, otherwise to SeriesDown, and the
 * other series is set to NaN at that index. The previous value is read from whichever series holds
 * it, and the loop runs in ascending order, so the previous bar in the range is already written.
 */
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Volume indicator
    /// </summary>
    [LocalizableIndicator(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.Volumes_Name), descriptionKey: nameof(Client.ResourcesLocalization.IndicatorResources.Volumes_Description), resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources),
        LevelsAllowed = true, MinValue = 0d, Location = IndicatorLocation.SeparateWindow, Precision = 0)]
    public sealed class Volumes : Indicator
    {

        public Volumes()
            : base()
        {

        }

        /// <summary>
        /// Indicator uses moving average series for calculation.
        /// </summary>
        [MovingAverageSeries]
        [LocalizableSeries(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.Volumes_Series_Up),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.SeaGreen, Style = SeriesStyle.Histogram)]
        public IIndicatorSeries SeriesUp { get; set; }

        /// <summary>
        /// Indicator uses moving average series for calculation.
        /// </summary>
        [LocalizableSeries(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.Volumes_Series_Down),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.Red, Style = SeriesStyle.Histogram)]
        [MovingAverageSeries]
        public IIndicatorSeries SeriesDown { get; set; }

        
        protected override void Calculate(int fromIndex, int toIndex)
        {
            for(int i = fromIndex; i <= toIndex; i++)
            {
                Bar bar = Bars[i];
                // A corrupted bar is skipped and keeps whatever its slots already hold; the next
                // bar compares against those values.
                if(IsCorruptedBar(i))
                {
                    continue;
                }
                // Only one series holds a number per bar, so falling back to SeriesDown finds it.
                // When both are NaN, as on the first bar, the comparison below is false and the
                // bar goes to SeriesDown.
                double prev = SeriesUp[i - 1];
                if(double.IsNaN(prev))
                {
                    prev = SeriesDown[i - 1];
                }
                // An equal count also goes to SeriesDown.
                if(bar.TickCount > prev)
                {
                    SeriesUp[i] = bar.TickCount;
                    SeriesDown[i] = double.NaN;
                }
                else
                {
                    SeriesDown[i] = bar.TickCount;
                    SeriesUp[i] = double.NaN;
                }

            }
        }
    }
}
