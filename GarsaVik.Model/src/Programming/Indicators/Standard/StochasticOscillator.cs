/*
 * Computes the stochastic oscillator: where the close sits between the lowest and highest price of
 * the last PeriodK bars, as a percentage smoothed over Slowing bars, with a signal line averaged
 * over PeriodD. Each bar's numerator and range are kept in two private series, so the smoothing
 * averages them separately and divides afterward. PricePair chooses whether the extremes come from
 * highs and lows or from closes only.
 */
using GarsaVik.Model.Client.ResourcesLocalization;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
	[LocalizableIndicator("StochasticOscillator_Name", "StochasticOscillator_Description",
		typeof(IndicatorResources), MaxValue = 100.0, LevelsAllowed = true, MinValue = 0)]
	[LocalizableIndicatorLevel(level: 80.0, nameKey: "Indicator_Level_Max", resourceType: typeof(IndicatorResources))]
	[LocalizableIndicatorLevel(level: 20.0, nameKey: "Indicator_Level_Min", resourceType: typeof(IndicatorResources))]
	public sealed class StochasticOscillator : Indicator
	{
		private ISeries<double> _closeMinValues;
		private ISeries<double> _maxMinValues;

		public StochasticOscillator()
		{
		}

		[LocalizableParameter("StochasticOscillator_Parameter_PeriodK", typeof(IndicatorResources), 44, DefaultValue = 5,
			MinValue = 1)]
		public int PeriodK
		{
			get; set;
		}

		[LocalizableParameter("StochasticOscillator_Parameter_PeriodD", typeof(IndicatorResources), 50, DefaultValue = 3,
			MinValue = 1)]
		public int PeriodD
		{
			get; set;
		}

		[LocalizableParameter("StochasticOscillator_Parameter_Slowing", typeof(IndicatorResources), 56, DefaultValue = 3,
			MinValue = 1)]
		public int Slowing
		{
			get; set;
		}

		[LocalizableParameter("Indicator_Parameter_Method", typeof(IndicatorResources), 62, DefaultValue = MaMethods.Sma)]
		public MaMethods Method
		{
			get; set;
		}

		[LocalizableParameter("Indicator_Parameter_PricePair", typeof(IndicatorResources), 68,
			DefaultValue = global::GarsaVik.Model.Programming.Indicators.PricePair.LowHigh)]
		public PricePair PricePair
		{
			get; set;
		}

		[MovingAverageSeries]
		[LocalizableSeries("StochasticOscillator_Series_Main", typeof(IndicatorResources), Color = (Color)0x7F00FFFF)]
		public IIndicatorSeries MainLine
		{
			get; set;
		}

		[LocalizableSeries("StochasticOscillator_Series_Signal", typeof(IndicatorResources), DashStyle = LineDashStyle.Dash)]
		public IIndicatorSeries SignalLine
		{
			get; set;
		}

		protected override int TotalPeriod
		{
			get { return PeriodK; }
		}

		protected override bool DependsOnPreviousData
		{
			get { return true; }
		}

		protected override void Init()
		{
			_closeMinValues = CreateSeries<double>();
			_maxMinValues = CreateSeries<double>();
		}

		protected override void Calculate(int index)
		{
			// Any PricePair other than LowHigh takes both extremes from closes.
			var highMode = PricePair == global::GarsaVik.Model.Programming.Indicators.PricePair.LowHigh ? PriceMode.High : PriceMode.Close;
			var lowMode = PricePair == global::GarsaVik.Model.Programming.Indicators.PricePair.LowHigh ? PriceMode.Low : PriceMode.Close;

			var indexHighestHigh = Series.Highest(index, PeriodK, highMode);
			var indexLowestLow = Series.Lowest(index, PeriodK, lowMode);

			var highestHigh = GetPrice(Bars[indexHighestHigh], highMode);
			var lowestLow = GetPrice(Bars[indexLowestLow], lowMode);
			var currentClose = GetPrice(Bars[index], PriceMode.Close);

			// The numerator and range are stored per bar rather than their ratio, so the smoothed
			// line is a ratio of averages, not an average of ratios.
			_closeMinValues[index] = currentClose - lowestLow;
			_maxMinValues[index] = highestHigh - lowestLow;

			// E.g. with Slowing 1, highest 110, lowest 100 and close 107 give 70; with a larger
			// Slowing, the last Slowing numerators and ranges are averaged first.
			var ma = Series.Sma(_closeMinValues, index, Slowing) / Series.Sma(_maxMinValues, index, Slowing) * 100;
			// A NaN result, such as when every bar in the window traded at one price and both
			// averages are 0, is shown as the neutral 50.
			MainLine[index] = double.IsNaN(ma) ? 50 : ma;

			// The signal is a moving average of the main line itself over PeriodD bars, using
			// Method.
			var ma2 = Series.Ma(MainLine, index, PeriodD, Method);
			SignalLine[index] = ma2;
		}
	}
}
