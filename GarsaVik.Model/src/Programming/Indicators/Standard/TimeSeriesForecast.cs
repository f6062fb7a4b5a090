/*
 * Plots a time series forecast: a least-squares line is fitted to the closes of the last Period
 * bars and extended one bar ahead, and that projected value is written at each bar.
 */
using GarsaVik.Model.Client.ResourcesLocalization;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
	[LocalizableIndicator("TimeSeriesForecast_Name", "TimeSeriesForecast_Description", typeof(IndicatorResources),
		LevelsAllowed = false, Location = IndicatorLocation.Chart)]
	public sealed class TimeSeriesForecast : Indicator
	{
		public TimeSeriesForecast()
		{
		}

		[LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), 43, MinValue = 1, DefaultValue = 21)]
		public int Period
		{
			get; set;
		}

		[LocalizableSeries("Indicator_Series_Main", typeof(IndicatorResources), Color = Color.Blue)]
		public IIndicatorSeries MainSeries
		{
			get; set;
		}

		protected override int TotalPeriod
		{
			get { return Period; }
		}

		protected override void Calculate(int fromIndex, int toIndex)
		{
			// Each value depends only on prices, so filling from toIndex down gives the same
			// results as filling upward.
			for (var index = toIndex; index >= fromIndex; index--)
			{
				MainSeries[index] = LinearRegression(index);
			}

			for (var i = fromIndex; i < toIndex; i++)
			{
				IsCorruptedBar(i);
			}
		}

		private double LinearRegression(int index)
		{
			var sumX = 0.0;
			// The current bar sits at x = 0, so it adds only to sumY; the loop adds the bars 1 to
			// Period - 1 back at x = i.
			var sumY = GetPrice(Bars[index], PriceMode.Close);
			var sumXY = 0.0;
			var sumXX = 0.0;

			for (var i = 1; i < Period; i++)
			{
				var close = GetPrice(Bars[index - i], PriceMode.Close);
				sumX += i;
				sumY += close;
				sumXX += i * i;
				sumXY += i * close;
			}

			var det = sumXX * Period - sumX * sumX;
			// With Period 1 the only x value is 0, so det is 0 and NaN is returned.
			if (System.Math.Abs(det - 0.0) < double.Epsilon)
				return double.NaN;
			var a = (Period * sumXY - sumX * sumY) / det;
			var b = (sumY - a * sumX) / Period;
			// Because x = 0 at the current bar, the intercept b is the fitted value for that bar.
			// The next bar lies at x = -1, so the forecast one bar ahead is b - a.
			var forecast = b - a;

			return forecast;
		}
	}
}
