/*
 * Fits a least-squares line to the closes of the last Period bars and plots that line's value at
 * the newest bar.
 */
using GarsaVik.Model.Client.ResourcesLocalization;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
	[LocalizableIndicator("RegressionLine_Name", "RegressionLine_Description", typeof(IndicatorResources),
		LevelsAllowed = false, Location = IndicatorLocation.Chart)]
	public sealed class RegressionLine : Indicator
	{
		public RegressionLine()
		{
		}

		[LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), 42, MinValue = 1, DefaultValue = 21)]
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

		protected override void Calculate(int index)
		{
			var sumX = 0.0;
			var sumY = 0.0;
			var sumXY = 0.0;
			var sumXX = 0.0;
			var sumCount = 0;

			for (int i = 1; i <= Period; i++)
			{
				// x runs from 1 for the oldest bar to Period for the current bar; a bar whose
				// close is NaN is left out of every sum.
				var pos = index - Period + i;
				var bar = Bars[pos];
				var close = GetPrice(bar, PriceMode.Close);
				if (double.IsNaN(close))
					continue;
				sumX += i;
				sumY += close;
				sumXY += i * close;
				sumXX += i * i;
				sumCount++;
			}

			if (sumCount == 0)
			{
				return;
			}

			// Slope a and intercept b of the fit; e.g. closes 10, 11 and 12 with Period 3 give a =
			// 1 and b = 9.
			var a = (sumCount * sumXY - sumX * sumY) / (sumCount * sumXX - sumX * sumX);
			var b = (sumY - a * sumX) / sumCount;

			// Evaluates the line at x = sumCount, which is the current bar when no close was
			// skipped; in the example this gives 9 + 1 * 3 = 12.
			MainSeries[index] = b + a * sumCount;
		}
	}
}
