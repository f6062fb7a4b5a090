/*
 * Draws one side of a price channel per bar. The top is the price at the bar index that
 * Series.Highest returns over Period bars, and the bottom is the price at the index from
 * Series.Lowest; PricePair decides whether these use High and Low or Close for both. A bar that is
 * itself the returned highest draws only the top, and one that is the returned lowest draws only
 * the bottom; otherwise the side drawn at the previous output slot continues. When neither side
 * was drawn there, the close direction picks the side. All state lives in the two output series at
 * index + Shift, so each bar depends on the slot before it.
 */
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Trend Price Channel indicator
    /// </summary>
    [LocalizableIndicator(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.TrendPriceChannel_Name),
        descriptionKey: nameof(Client.ResourcesLocalization.IndicatorResources.TrendPriceChannel_Description), resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources),
        LevelsAllowed = false, Location = IndicatorLocation.Chart)]
    public sealed class TrendPriceChannel : Indicator
    {

        public TrendPriceChannel()
            : base()
        {
            
        }

        /// <summary>
        /// Period parameter of indicator
        /// </summary>
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Parameter_Period), resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), DefaultValue = 21, MinValue = 1)]
        public int Period { get; set; }

        /// <summary>
        /// Shift parameter of indicator
        /// </summary>
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Parameter_Shift),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), DefaultValue = 0, MaxValue = 1000, MinValue = -1000)]
        public int Shift { get; set; }

        /// <summary>
        /// PricePair parameter of indicator
        /// </summary>
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Parameter_PricePair),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), DefaultValue = PricePair.LowHigh)]
        public PricePair PricePair { get; set; }
        
        /// <summary>
        /// Up channel series
        /// </summary>
        [LocalizableSeries(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.TrendPriceChannel_Series_Up),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.DarkGreen)]
        public IIndicatorSeries UpSeries { get; set; }
        
        /// <summary>
        /// Down channel series
        /// </summary>
        [LocalizableSeries(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.TrendPriceChannel_Series_Down), resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.Red)]
        public IIndicatorSeries DownSeries { get; set; }

        protected override int TotalPeriod
        {
            get
            {
                return Period;
            }
        }

        /// <summary>
        /// True because Calculate reads the output slot index + Shift - 1 to carry the drawn side
        /// forward.
        /// </summary>
        protected override bool DependsOnPreviousData
        {
            get
            {
                return true;
            }
        }


        protected override void Calculate(int index)
        {
            //получаем костанты для поиска максимумов и минимумов по нужным типам цен
            ClearAtIndex(index + Shift);
            // LowHigh takes the top from High and the bottom from Low; any other PricePair value
            // uses Close for both.
            PriceMode priceMode = PricePair == PricePair.LowHigh ? PriceMode.High : PriceMode.Close;
            PriceMode priceMode3 = PricePair == PricePair.LowHigh ? PriceMode.Low : PriceMode.Close;
            //записываем полученные минимумы и максимумы
            int startIndex = Series.Lowest(index, Period, priceMode3);
            double num = GetPrice(Bars[startIndex], priceMode3);
            int startIndex2 = Series.Highest(index, Period, priceMode);
            double num2 = GetPrice(Bars[startIndex2], priceMode);
            // The top test comes first, so a bar returned by both calls draws only the up series.
            if (startIndex2 == index)
            {
                UpSeries[index + Shift] = num2;
                DownSeries[index + Shift] = double.NaN;
                return;
            }
            if (startIndex == index)
            {
                UpSeries[index + Shift] = double.NaN;
                DownSeries[index + Shift] = num;
                return;
            }
            // If the previous slot was drawn, the same side continues and moves to this bar's
            // window extreme. The line therefore only switches sides on a new extreme at the
            // current bar.
            if(!double.IsNaN(UpSeries[index + Shift - 1]))
            {
                UpSeries[index + Shift] = num2;
                return;
            }
            if (!double.IsNaN(DownSeries[index + Shift - 1]))
            {
                DownSeries[index + Shift] = num;
                return;
            }
            // Neither side held on the previous bar, so the side is chosen from the close
            // direction; a falling close starts the down series, a rising or equal close the up
            // series.
            Bar bar = Bars[index];
            Bar bar2 = Bars[index - 1];
            // An empty current or previous bar leaves both series as they were cleared at the
            // start of the method, and the next bar falls through to this point again.
            if(bar2.IsEmpty || bar.IsEmpty)
            {
                return;
            }
            if (bar.Close < bar2.Close)
            {
                DownSeries[index + Shift] = num;
                return;
            }
            UpSeries[index + Shift] = num2;
        }
    }
}
