/*
 * Keeps a running On Balance Volume total. Each bar adds its tick count when the close rose,
 * subtracts it when the close fell, and carries the total forward when the close is unchanged.
 * Calculate walks fromIndex to toIndex, capped at the last bar, and reads the previous total back
 * from ObvSeries itself, so bars must be processed in ascending order.
 */
using System;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.ResourcesLocalization;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Вывод на график индикатора On Balance Volume.
    /// </summary>
    [LocalizableIndicator(
        "OnBalanceVolume_Name", 
        "OnBalanceVolume_Description", 
        typeof (IndicatorResources), 
        LevelsAllowed = true)]
    public class OnBalanceVolume : Indicator
    {
        /// <summary>
        /// Линия.
        /// </summary>
        [MovingAverageSeries]
        [LocalizableSeries(
            "Indicator_Series_Main", 
            typeof (IndicatorResources),                
            Color = Color.DarkKhaki)]
        public IIndicatorSeries ObvSeries { get; set; }

        /// <inheritdoc />
        protected override bool DependsOnPreviousData
        {
            get { return true; }
        }

        /// <inheritdoc />
        protected override void Calculate(int fromIndex, int toIndex)
        {
            for (var index = fromIndex; index <= toIndex && index <= Bars.Range.To; index++)
            {
                var bar = Bars[index];
                // Corrupted bars are skipped and their slot keeps its prior content; the next bar
                // reads that slot as its previous total.
                if (IsCorruptedBar(index)) continue;

                var volume = bar.TickCount;
                var currentClose = GetPrice(Bars[index], PriceMode.Close);
                var prevClose = GetPrice(Bars[index - 1], PriceMode.Close);
                // A NaN previous total counts as 0, so a missing value starts a fresh sum from
                // this bar.
                var prevValue = !double.IsNaN(ObvSeries[index - 1]) ? ObvSeries[index - 1] : 0;
                // Closes within double.Epsilon of each other count as unchanged.
                if (Math.Abs(currentClose - prevClose) < double.Epsilon)
                {
                    // Example: with a previous total of 500 and 30 ticks, a rising close gives
                    // 530, a falling close gives 470, and an unchanged close keeps 500.
                    ObvSeries[index] = prevValue;
                }
                else if (currentClose > prevClose)
                    ObvSeries[index] = prevValue + volume;
                else
                    ObvSeries[index] = prevValue - volume;
            }
        }
    }
}
