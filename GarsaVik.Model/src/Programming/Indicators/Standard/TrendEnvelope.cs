/*
 * Draws a trailing band that switches sides with the trend. For each bar it takes a base value
 * from Series.Ma with Period, AppliedPrice and Method, sets an upper and a lower band Deviation
 * percent away, and keeps a per-bar trend of +1 or -1 in a private series. The trend flips only
 * when the close breaks the previous bar's stored band, and otherwise carries over. In an up trend
 * only the lower band is drawn, held from falling; in a down trend only the upper band is drawn,
 * held from rising. Init must create the private series before Calculate, which reads each of them
 * at index - 1, and output lands at index + Shift.
 */
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    ///     Trend Envelope indicator
    /// </summary>    
    [LocalizableIndicator(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.TrendEnvelope_Name),
        descriptionKey: nameof(Client.ResourcesLocalization.IndicatorResources.TrendEnvelope_Description),
        resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources),
        LevelsAllowed = false, Location = IndicatorLocation.Chart)]
    public sealed class TrendEnvelope : Indicator
    {
        /// <summary>
        /// Upper band per bar. In a down trend it is capped at the previous bar's value, and the
        /// next bar tests its close against this stored, possibly capped, value.
        /// </summary>
        private ISeries<double> _maxValues;
        /// <summary>
        /// Lower band per bar. In an up trend it is floored at the previous bar's value, and it is
        /// what the next bar's close is tested against.
        /// </summary>
        private ISeries<double> _minValues;
        /// <summary>
        /// Trend state per bar: 1.0 for up, -1.0 for down, and NaN while no direction has been
        /// found yet.
        /// </summary>
        private ISeries<double> _trendValues;

        public TrendEnvelope()
            : base()
        {

        }

        /// <summary>
        ///     Period parameter of indicator
        /// </summary>
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Parameter_Period),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), DefaultValue = 21, MinValue = 1)]
        public int Period { get; set; }

        /// <summary>
        ///     Deviation parameter of indicator
        /// </summary>
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.TrendEnvelope_Parameter_Deviation),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources),
            DefaultValue = 1d, MaxValue = 100d, MinValue = 1.0E-3, Mask = "F3", Increment = 1.0E-3)]
        public double Deviation { get; set; }

        /// <summary>
        ///     Shift parameter of indicator
        /// </summary>
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Parameter_Shift),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources),
            DefaultValue = 0, MaxValue = 1000, MinValue = -1000)]
        public int Shift { get; set; }

        /// <summary>
        ///     Method parameter of indicator
        /// </summary>
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Parameter_Method),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), DefaultValue = MaMethods.Sma)]
        public MaMethods Method { get; set; }

        /// <summary>
        ///     Price parameter of indicator
        /// </summary>
        [LocalizableParameter(nameProperty: nameof(Client.ResourcesLocalization.IndicatorResources.Indicator_Parameter_PriceMode),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), DefaultValue = PriceMode.Close)]
        public PriceMode AppliedPrice { get; set; }

        /// <summary>
        ///     First indicator series
        /// </summary>        
        [LocalizableSeries(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.Envelopes_Series_Top),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.ForestGreen)]
        public IIndicatorSeries SeriesUp { get; set; }

        /// <summary>
        ///     Second indicator series
        /// </summary>
        [LocalizableSeries(nameKey: nameof(Client.ResourcesLocalization.IndicatorResources.Envelopes_Series_Bottom),
            resourcesType: typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.LightSeaGreen)]
        public IIndicatorSeries SeriesDown { get; set; }

        protected override int TotalPeriod
        {
            get
            {
                return Period;
            }
        }

        /// <summary>
        /// True because Calculate reads the previous bar's band and trend values from the private
        /// series.
        /// </summary>
        protected override bool DependsOnPreviousData
        {
            get
            {
                return true;
            }
        }


        protected override void Init()
        {
            this._maxValues = this.CreateSeries<double>();
            this._minValues = this.CreateSeries<double>();
            this._trendValues = this.CreateSeries<double>();
        }

        protected override void Calculate(int index)
        {
            Bar bar = Bars[index];
            base.ClearAtIndex(index);
            double num = base.Series.Ma(index, Period, AppliedPrice, Method);
            // Example: a base of 200 and a Deviation of 1 give an upper band of 200 * 1.01 = 202
            // and a lower band of 200 * 0.99 = 198. The largest allowed Deviation, 100, puts the
            // lower band at 0.
            double num2 = num * (1 + Deviation / 100d);
            double num3 = num * (1 - Deviation / 100d);
            this._maxValues[index] = num2;
            this._minValues[index] = num3;
            double price = base.GetPrice(bar, PriceMode.Close);
            // Start from the previous bar's trend and change it only on a break. The close must be
            // strictly above the previous upper band to turn up, or strictly below the previous
            // lower band to turn down, so a close exactly on a band keeps the trend.
            this._trendValues[index] = this._trendValues[index - 1];
            if (price > this._maxValues[index - 1])
            {
                this._trendValues[index] = 1.0;
            }
            else if (price < this._minValues[index - 1])
            {
                this._trendValues[index] = -1.0;
            }
            // A trend that is still NaN means there was no earlier trend and no break, as on the
            // first bars. The direction is then seeded from this close against the previous close,
            // and an equal close counts as down.
            if (double.IsNaN(this._trendValues[index]))
            {
                double price2 = base.GetPrice(Bars[index - 1], PriceMode.Close);
                if (double.IsNaN(price2))
                {
                    // Without a previous close nothing is drawn and the trend stays NaN, so the
                    // next bar tries the seeding again.
                    return;
                }
                this._trendValues[index] = ((price > price2) ? 1 : -1);
            }
            if (this._trendValues[index] > 0.0)
            {
                // Up-trend floor: for example, a previous lower band of 198 and a new one of 197
                // keep 198. A NaN previous band fails the comparison, so the new value stands.
                if (this._minValues[index] < this._minValues[index - 1])
                {
                    this._minValues[index] = this._minValues[index - 1];
                }
                this.SeriesUp[index + Shift] = this._minValues[index];
                this.SeriesDown[index + Shift] = double.NaN;
                return;
            }
            if (this._trendValues[index] < 0.0)
            {
                // Down-trend mirror: the upper band may not rise above the previous bar's, and the
                // up series is blanked so only one side shows at this index.
                if (this._maxValues[index] > this._maxValues[index - 1])
                {
                    this._maxValues[index] = this._maxValues[index - 1];
                }
                this.SeriesDown[index + Shift] = this._maxValues[index];
                this.SeriesUp[index + Shift] = double.NaN;
            }
        }
    }
}
