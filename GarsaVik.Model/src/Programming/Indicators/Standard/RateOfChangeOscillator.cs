/*
 * Plots the price difference between each bar and the bar Period bars earlier, using the chosen
 * price mode.
 */
using GarsaVik.Model.Client.ResourcesLocalization;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
	[LocalizableIndicator("RateOfChangeOscillator_Name", "RateOfChangeOscillator_Description",
		typeof(IndicatorResources), LevelsAllowed = true, Precision = 5)]
	public sealed class RateOfChangeOscillator : Indicator
	{
		public RateOfChangeOscillator()
		{
		}

		[LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), 42, DefaultValue = 12, MinValue = 1)]
		public int Period
		{
			get; set;
		}

		[LocalizableParameter("Indicator_Parameter_PriceMode", typeof(IndicatorResources), 48, DefaultValue = PriceMode.Close)]
		public PriceMode AppliedPrice
		{
			get; set;
		}

		[MovingAverageSeries]
		[LocalizableSeries("Indicator_Series_Main", typeof(IndicatorResources), Color = Color.DarkKhaki)]
		public IIndicatorSeries MainSeries
		{
			get; set;
		}

		protected override int TotalPeriod
		{
			get { return Period; }
		}

		protected override void Calculate(int index)
		{
			var curPrice = GetPrice(Bars[index], AppliedPrice);
			// E.g. with Period 12, a close of 105 now and 100 twelve bars back gives 5; the result
			// is a difference, not a ratio.
			var prevPrice = GetPrice(Bars[index - Period], AppliedPrice);

			MainSeries[index] = curPrice - prevPrice;
		}
	}
}
