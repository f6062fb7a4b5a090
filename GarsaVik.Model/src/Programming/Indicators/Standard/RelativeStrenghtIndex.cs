/*
 * Computes the Relative Strength Index on a 0 to 100 scale from smoothed average gains and losses
 * of the chosen price. Two private series hold each bar's average gain and average loss, so a bar
 * can build on the previous bar's averages instead of scanning the whole window again.
 */
using System;

using GarsaVik.Model.Client.ResourcesLocalization;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
	[LocalizableIndicator("RelativeStrenghtIndex_Name", "RelativeStrenghtIndex_Description", typeof(IndicatorResources),
		MaxValue = 100.0, LevelsAllowed = true, MinValue = 0.0)]
	[LocalizableIndicatorLevel(level: 30.0, nameKey: "Indicator_Level_Min", resourceType: typeof(IndicatorResources))]
	[LocalizableIndicatorLevel(level: 70.0, nameKey: "Indicator_Level_Max", resourceType: typeof(IndicatorResources))]
	public sealed class RelativeStrenghtIndex : Indicator
	{
		/// <summary>
		/// A NaN at the previous bar in either average series makes Calculate rebuild both averages
		/// from a full window.
		/// </summary>
		private ISeries<double> _positiveValues;
		private ISeries<double> _negativeValues;

		public RelativeStrenghtIndex()
		{
		}

		[LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), 45, DefaultValue = 14, MinValue = 1)]
		public int Period
		{
			get; set;
		}

		[LocalizableParameter("Indicator_Parameter_PriceMode", typeof(IndicatorResources), 51, DefaultValue = PriceMode.Close)]
		public PriceMode AppliedPrice
		{
			get; set;
		}

		[LocalizableSeries("Indicator_Series_Main", typeof(IndicatorResources), Color = Color.LightSeaGreen)]
		[MovingAverageSeries]
		public IIndicatorSeries SeriesRsi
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

		protected override void Init()
		{
			_positiveValues = CreateSeries<double>();

			_negativeValues = CreateSeries<double>();
		}

		protected override void Calculate(int index)
		{
			//цикл Уайлдера
			//http://en.wikipedia.org/wiki/Relative_strength_index

			double a, averagePositiveValues, averageNegativeValues;
			var positiveValuesSum = 0.0;
			var negativeValuesSum = 0.0;

			var prevPositiveValue = _positiveValues[index - 1];
			var prevNegativeValue = _negativeValues[index - 1];

			if (double.IsNaN(prevPositiveValue) || double.IsNaN(prevNegativeValue))
			{
				// Seeds the averages as plain means of the gains and losses over the last Period
				// price changes; a NaN change is skipped but still counts in the divisor.
				for (var i = index - Period + 1; i <= index; i++)
				{
					var currentPrice = GetPrice(Bars[i], AppliedPrice);
					var previousPrice = GetPrice(Bars[i - 1], AppliedPrice);

					a = currentPrice - previousPrice;
					if (double.IsNaN(a))
						continue;
					if (a > 0)
						positiveValuesSum += a;
					else
						negativeValuesSum -= a;
				}

				averagePositiveValues = (positiveValuesSum) / (Period);
				averageNegativeValues = (negativeValuesSum) / (Period);
			}
			else
			{
				var currentPrice = GetPrice(Bars[index], AppliedPrice);
				var prevPrice = GetPrice(Bars[index - 1], AppliedPrice);

				a = currentPrice - prevPrice;
				if (!double.IsNaN(a))
				{
					if (a > 0)
						positiveValuesSum += a;
					else
						negativeValuesSum -= a;
				}

				// The previous average gets weight Period - 1 and the newest change weight 1, e.g.
				// Period 14, previous gain 1.4 and new gain 2.8 give (1.4 * 13 + 2.8) / 14 = 1.5.
				averagePositiveValues = (prevPositiveValue * (Period - 1) + positiveValuesSum) / Period;
				averageNegativeValues = (prevNegativeValue * (Period - 1) + negativeValuesSum) / Period;
			}

			_positiveValues[index] = averagePositiveValues;
			_negativeValues[index] = averageNegativeValues;

			// E.g. average gain 2 and average loss 1 give 100 - 100 / 3, about 66.67; when the
			// average loss is zero, 0 is written instead of dividing.
			SeriesRsi[index] = Math.Abs(averageNegativeValues - 0.0) < double.Epsilon ? 0 :
				100.0 - 100.0 / (1.0 + averagePositiveValues / averageNegativeValues);
		}
	}
}
