/*
 * Computes momentum as a percentage: the chosen price at a bar divided by the same price Period
 * bars earlier, times 100. Calculate recomputes the given range plus the following Period bars,
 * capped at the last bar, and skips bars that IsCorruptedBar flags.
 */
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.ResourcesLocalization;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Вывод на график индикатора Momentum.
    /// </summary>
    [LocalizableIndicator(
        "Momentum_Name",
        "Momentum_Description", 
        typeof(IndicatorResources),
        LevelsAllowed = true)]
    public class Momentum : Indicator
    {
        /// <summary>
        /// Показатель для отображения.
        /// </summary>
        [LocalizableSeries(
            "Indicator_Series_Main",
            typeof(IndicatorResources), 
            Color = Color.LightSeaGreen)]
        [MovingAverageSeries]
        public IIndicatorSeries SeriesMomentum { get; set; }

        /// <summary>
        /// Период.
        /// </summary>
        [LocalizableParameter(
            "Indicator_Parameter_Period", 
            typeof(IndicatorResources), 
            DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        /// <summary>
        /// Режим цены.
        /// </summary>
        [LocalizableParameter(
            "Indicator_Parameter_PriceMode",
            typeof (IndicatorResources), 
            DefaultValue = PriceMode.Close)]
        public PriceMode AppliedPrice { get; set; }

        /// <inheritdoc />
        protected override int TotalPeriod
        {
            get { return Period; }
        }

        /// <inheritdoc />
        protected override void Calculate(int fromIndex, int toIndex)
        {
            // A bar's value reads the bar Period back. The bars up to Period after toIndex
            // therefore read prices inside the changed range and are recomputed too.
            for (var index = fromIndex; index <= toIndex + Period && index <= Bars.Range.To; index++)
            {
                // Skipped bars keep whatever the series already held at that index.
                if (IsCorruptedBar(index)) continue;
                
                var current = GetPrice(Bars[index], AppliedPrice);
                var past = GetPrice(Bars[index - Period], AppliedPrice);

                // Example: a current price of 105 against 100 gives 105; an unchanged price gives
                // 100.
                SeriesMomentum[index] = current / past * 100;
            }
        }
    }
}
