/*
 * Computes the Money Flow Index over Period steps, using the typical price and the tick count as
 * volume. Calculate walks back from index, comparing each bar's typical price with the bar before
 * it, and sums the positive and negative flows separately. It then maps their ratio onto a 0 to
 * 100 scale. Reference levels at 80 and 20 are declared as attributes.
 */
using System;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.ResourcesLocalization;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Вывод на график индикатора Money Flow Index.
    /// </summary>
    [LocalizableIndicatorLevel(
        80d, "Indicator_Level_Max",
        typeof(IndicatorResources))]
    [LocalizableIndicator(
        "MoneyFlowIndex_Name", 
        "MoneyFlowIndex_Description", 
        typeof(IndicatorResources),
        LevelsAllowed = true)]
    [LocalizableIndicatorLevel(
        20d, "Indicator_Level_Min",
        typeof(IndicatorResources))]
    public class MoneyFlowIndex : Indicator
    {
        /// <summary>
        /// Период.
        /// </summary>
        [LocalizableParameter(
            "Indicator_Parameter_Period",
            typeof(IndicatorResources), 
            MinValue = 1, DefaultValue = 14)]
        public int Period { get; set; }

        /// <summary>
        /// Индикатор.
        /// </summary>
        [MovingAverageSeries]
        [LocalizableSeries(
            "Indicator_Series_Main",
            typeof(IndicatorResources),
            Color = Color.LightSeaGreen)]
        public IIndicatorSeries MainSeries { get; set; }

        /// <inheritdoc />
        protected override int TotalPeriod
        {
            get { return Period; }
        }

        /// <inheritdoc />
        protected override void Calculate(int index)
        {
            double sm1 = 0, sm2 = 0;
            var valueCurr = GetPrice(Bars[index], PriceMode.Typical);
            // Makes Period comparisons, so Period + 1 bars are read, from index back to index -
            // Period.
            for (var i = index - 1; i >= index - Period; i--)
            {
                var valuePrev = GetPrice(Bars[i], PriceMode.Typical);
                // Each step is weighted by the newer bar's tick count times its price; equal
                // prices add to neither sum.
                if (valueCurr > valuePrev)
                    sm1 += Bars[i + 1].TickCount * valueCurr;
                else if (valueCurr < valuePrev)
                    sm2 += Bars[i + 1].TickCount * valueCurr;
                // Slides the pair back one bar: the older price becomes the newer price for the
                // next step.
                valueCurr = valuePrev;
            }

            // Example: sm1 = 300 and sm2 = 100 give 100 - 100 / 4 = 75. With no negative flow the
            // value is 100, including when both sums are zero.
            if (Math.Abs(sm2 - 0) > double.Epsilon)
                MainSeries[index] = 100 - 100 / (1 + sm1 / sm2);
            else
                MainSeries[index] = 100;
        }
    }
}
