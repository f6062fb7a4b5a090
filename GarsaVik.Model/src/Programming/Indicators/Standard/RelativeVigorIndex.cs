/*
 * Computes the Relative Vigor Index: averaged close-minus-open divided by averaged high-minus-low,
 * with a signal line. Each bar forms weighted sums over itself and the three bars before it and
 * stores them in two private series. A Period simple average of each series is then taken before
 * the division.
 */
using GarsaVik.Model.Client.ResourcesLocalization;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
	[LocalizableIndicator("RelativeVigorIndex_Name", "RelativeVigorIndex_Description", typeof(IndicatorResources),
		LevelsAllowed = true)]
	public class RelativeVigorIndex : Indicator
	{
		private ISeries<double> _value1Series;
		private ISeries<double> _value2Series;

		public RelativeVigorIndex()
		{
		}

		[LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), 42, MinValue = 1, DefaultValue = 10)]
		public int Period
		{
			get; set;
		}

		[LocalizableSeries("RelativeVigorIndex_Series_Main", typeof(IndicatorResources), Color = Color.DarkGreen)]
		[MovingAverageSeries]
		public IIndicatorSeries RviSeries
		{
			get; set;
		}

		[LocalizableSeries("RelativeVigorIndex_Series_Signal", typeof(IndicatorResources), Color = Color.Red)]
		public IIndicatorSeries SignalSeries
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
			_value1Series = CreateSeries<double>();
			_value2Series = CreateSeries<double>();
		}

		protected override void Calculate(int index)
		{
			var currBar = Bars[index];
			var prevBar = Bars[index - 1];
			var prevPrevBar = Bars[index - 2];
			var prevPrevPrevBar = Bars[index - 3];

			// The weights are 1, 2, 2 and 1 from the current bar back, so each sum spans four bars
			// and needs the bar at index - 3.
			var value1 = (currBar.Close - currBar.Open) +
						2 * (prevBar.Close - prevBar.Open) +
						2 * (prevPrevBar.Close - prevPrevBar.Open) +
						(prevPrevPrevBar.Close - prevPrevPrevBar.Open);
			var value2 = (currBar.High - currBar.Low) +
						2 * (prevBar.High - prevBar.Low) +
						2 * (prevPrevBar.High - prevPrevBar.Low) +
						(prevPrevPrevBar.High - prevPrevPrevBar.Low);

			// Stored so that Series.Sma can average them over the last Period bars.
			_value1Series[index] = value1;
			_value2Series[index] = value2;

			var sma1 = Series.Sma(_value1Series, index, Period);
			var sma2 = Series.Sma(_value2Series, index, Period);

			// The ratio is passed through ValueOrDefault with 0 as the fallback.
			RviSeries[index] = ValueOrDefault(sma1 / sma2, 0);
			// The signal applies the same 1, 2, 2, 1 weights to the RVI of the last four bars, and
			// 6 is the sum of those weights.
			SignalSeries[index] = ValueOrDefault((RviSeries[index] + 2 * RviSeries[index - 1] +
				2 * RviSeries[index - 2] + RviSeries[index - 3]) / 6, 0);
		}
	}
}
