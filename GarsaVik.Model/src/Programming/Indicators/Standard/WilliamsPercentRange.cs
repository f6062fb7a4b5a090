/*
 * Computes Williams %R per bar. The highest High and the lowest Low over Period bars are read at
 * the indices Series.Highest and Series.Lowest return, and the close is placed inside that range
 * on a scale where the top is 0 and the bottom is -100. These match the two declared levels. Only
 * bar prices are read; earlier output values are not.
 */
using System;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Williams Percent Range indicator
    /// </summary>
    [LocalizableIndicatorLevel(0, nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Level_Max), resourceType: typeof(Client.ResourcesLocalization.IndicatorResources))]
    [LocalizableIndicatorLevel(-100, nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Level_Min), resourceType: typeof(Client.ResourcesLocalization.IndicatorResources))]
    [LocalizableIndicator(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.WilliamsPercentRange_Name),
        descriptionKey: nameof(Client.ResourcesLocalization.IndicatorResources.WilliamsPercentRange_Description),
        resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), LevelsAllowed = true)]
    public sealed class WilliamsPercentRange : Indicator
    {

        public WilliamsPercentRange()
            : base()
        {

        }

        /// <summary>
        /// Period parameter of indicator
        /// </summary>
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Parameter_Period),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        /// <summary>
        /// Indicator uses moving average series for calculation.
        /// </summary>
        [MovingAverageSeries]
        [LocalizableSeries(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Series_Main), resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.Aqua)]
        public IIndicatorSeries MainSeries { get; set; }

        protected override int TotalPeriod
        {
            get
            {
                return Period;
            }
        }

        protected override bool DependsOnPreviousData
        {
            get
            {
                return true;
            }
        }

        protected override void Calculate(int index)
        {
            //находим максимальные и минимальные цены
            int startIndex = Series.Highest(index, Period, PriceMode.High);
            double num = GetPrice(Bars[startIndex], PriceMode.High);
            int startIndex2 = Series.Lowest(index, Period, PriceMode.Low);
            double num2 = GetPrice(Bars[startIndex2], PriceMode.Low);
            double price = GetPrice(Bars[index], PriceMode.Close);
            // Example: a high of 110, a low of 100 and a close of 104 give -(110 - 104) / (110 -
            // 100) * 100 = -60. A close at the high gives 0, and a close at the low gives -100.
            double value = -(num - price) / (num - num2) * 100.0;
            // A flat range makes the division 0 / 0, which is NaN. The result goes through
            // ValueOrDefault with 0.0 as the default before it is stored.
            this.MainSeries[index] = this.ValueOrDefault(value, 0.0);
        }
    }
}
