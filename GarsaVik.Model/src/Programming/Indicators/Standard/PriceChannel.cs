/*
 * Draws a channel from the highest high and lowest low of the last Period bars, with a middle line
 * halfway between them, all plotted Shift bars away from the bar they were computed on.
 */
using GarsaVik.Model.Client.ResourcesLocalization;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
	[LocalizableIndicator("PriceChannel_Name", "PriceChannel_Description", typeof(IndicatorResources), LevelsAllowed = false,
		Location = IndicatorLocation.Chart)]
	public sealed class PriceChannel : Indicator
	{
		public PriceChannel()
		{
		}

		[LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), 42, DefaultValue = 22, MinValue = 1)]
		public int Period
		{
			get; set;
		}

		[LocalizableParameter("Indicator_Parameter_Shift", typeof(IndicatorResources), 48,
			MaxValue = 1000, DefaultValue = 1, MinValue = -1000)]
		public int Shift
		{
			get; set;
		}

		[LocalizableSeries("PriceChannel_Series_Upper", typeof(IndicatorResources), Color = Color.Blue)]
		public IIndicatorSeries UpperSeries
		{
			get; set;
		}

		[LocalizableSeries("PriceChannel_Series_Lower", typeof(IndicatorResources), Color = Color.Blue)]
		public IIndicatorSeries LowerSeries
		{
			get; set;
		}

		[LocalizableSeries("PriceChannel_Series_Middle", typeof(IndicatorResources), Color = Color.LightSeaGreen)]
		public IIndicatorSeries MiddleSeries
		{
			get; set;
		}

		protected override int TotalPeriod
		{
			get { return Period; }
		}

		protected override bool DependsOnPreviousData
		{
			get { return true; }
		}

		protected override void Calculate(int index)
		{
			// Series.Highest and Series.Lowest give the bar index of the extreme within the Period
			// bars ending at index, and the price is then read from that bar.
			var historyIndex = Series.Highest(index, Period, PriceMode.High);
			var highestPrice = GetPrice(Bars[historyIndex], PriceMode.High);

			var lowestHistoryIndex = Series.Lowest(index, Period, PriceMode.Low);
			var lowestPrice = GetPrice(Bars[lowestHistoryIndex], PriceMode.Low);

			// E.g. a highest price of 120 and a lowest of 100 give a middle of 110.
			var middlePrice = (highestPrice + lowestPrice) / 2.0;

			// With the default Shift of 1, the window ending at index is drawn on the next bar; a
			// negative Shift writes to earlier bars.
			UpperSeries[index + Shift] = highestPrice;
			LowerSeries[index + Shift] = lowestPrice;
			MiddleSeries[index + Shift] = middlePrice;
		}
	}
}
