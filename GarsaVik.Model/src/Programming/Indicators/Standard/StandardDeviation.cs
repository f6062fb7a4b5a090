/*
 * Plots the standard deviation of the chosen price around a moving average of the same period and
 * method, written Shift bars away from the bar it was computed on.
 */
using System;

using GarsaVik.Model.Client.ResourcesLocalization;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
	[LocalizableIndicator("StandardDeviation_Name", "StandardDeviation_Description", typeof(IndicatorResources),
		LevelsAllowed = true, Location = IndicatorLocation.SeparateWindow, Precision = 5)]
	public class StandardDeviation : Indicator
	{
		public StandardDeviation()
		{
		}

		[LocalizableSeries("Indicator_Series_Main", typeof(IndicatorResources), Color = Color.DarkSeaGreen)]
		[MovingAverageSeries]
		public IIndicatorSeries SeriesStd
		{
			get; set;
		}

		[LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), 50, DefaultValue = 20, MinValue = 1)]
		public int Period
		{
			get; set;
		}

		[LocalizableParameter("Indicator_Parameter_Shift", typeof(IndicatorResources), 56,
			MaxValue = 1000, DefaultValue = 0, MinValue = -1000)]
		public int Shift
		{
			get; set;
		}

		[LocalizableParameter("Indicator_Parameter_Method", typeof(IndicatorResources), 62, DefaultValue = MaMethods.Sma)]
		public MaMethods Method
		{
			get; set;
		}

		[LocalizableParameter("Indicator_Parameter_PriceMode", typeof(IndicatorResources), 68, DefaultValue = PriceMode.Close)]
		public PriceMode AppliedPrice
		{
			get; set;
		}

		protected override int TotalPeriod
		{
			get { return Period; }
		}

		protected override void Calculate(int index)
		{
			// The center is whatever Series.Ma returns for Method, so it matches the plain mean of
			// the window only when that method produces it.
			var ma = Series.Ma(index, Period, AppliedPrice, Method);
			var n = 0;
			var sum = 0.0;

			for (var i = index - Period + 1; i <= index; i++)
			{
				var price = GetPrice(Bars[i], AppliedPrice);
				// Prices at or below zero are skipped and n counts only the prices kept, e.g.
				// prices 9 and 11 around a center of 10 give sqrt((1 + 1) / 2) = 1.
				if (price <= 0)
					continue;

				sum += (price - ma) * (price - ma);
				n++;
			}

			// When every price was skipped, nothing is written for this bar.
			if (n > 0)
				SeriesStd[index + Shift] = Math.Sqrt(sum / n);
		}
	}
}
