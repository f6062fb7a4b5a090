/*
 * Marks fractal highs and lows, bars whose high or low is the extreme of the Range bars on each
 * side, and draws them as step lines that hold the latest fractal level until a new one appears.
 * The range overload recomputes fractals with a margin of Range bars on both sides of the
 * requested span, then FillSeries carries the levels forward. The levels reached persist in
 * _currentHigh and _currentLow between calls, so each call continues from them.
 */
using GarsaVik.Model.Client.ResourcesLocalization;
using GarsaVik.Model.Programming.Indicators;
using System;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
	[LocalizableIndicator("SupportAndResistance_Name", "SupportAndResistance_Description", typeof(IndicatorResources),
		LevelsAllowed = false, Location = IndicatorLocation.Chart)]
	public sealed class SupportAndResistance : Indicator
	{
		/// <summary>
		/// The furthest back FillSeries looks for a fractal when a held level is still NaN.
		/// </summary>
		private const int MaxLookbackBars = 20;

		private double _currentHigh = double.NaN;
		private double _currentLow = double.NaN;
		private ISeries<double> _fractalBottomSeries;
		private ISeries<double> _fractalTopSeries;

		public SupportAndResistance()
		{
		}

		[LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), 49,
			MaxValue = 2000, DefaultValue = 2, MinValue = 2)]
		public int Range
		{
			get; set;
		}

		[LocalizableSeries("Fractals_Series_Top", typeof(IndicatorResources), Color = Color.Red, Style = SeriesStyle.ContinuousLine)]
		public IIndicatorSeries TopSeries
		{
			get; set;
		}

		[LocalizableSeries("Fractals_Series_Bottom", typeof(IndicatorResources), Color = Color.Blue, Style = SeriesStyle.ContinuousLine)]
		public IIndicatorSeries BottomSeries
		{
			get; set;
		}

		protected override int TotalPeriod
		{
			get { return Range; }
		}

		protected override bool DependsOnPreviousData
		{
			get { return true; }
		}

		protected override void Init()
		{
			_fractalBottomSeries = CreateSeries<double>();
			_fractalTopSeries = CreateSeries<double>();
		}

		protected override void Calculate(int fromIndex, int toIndex)
		{
			// Widened by Range on both sides because a bar's fractal test needs Range bars after
			// it, so new bars can settle fractals up to Range bars before fromIndex; the loop also
			// stops at the last bar.
			var i = fromIndex - Range;
			while (i < toIndex + Range && i <= Bars.Range.To)
			{
				ClearAtIndex(i);
				Calculate(i);
				i++;
			}

			FillSeries(fromIndex, toIndex);
		}

		protected override void Calculate(int index)
		{
			var bar = Bars[index];

			if (IsCorruptedBar(index))
				return;

			//если правая сторона фрактала не сдвинута
			var rightIndex = index + Range;
			// A bar is tested only when index + Range lies before the last bar, so the newest bars
			// stay unmarked until enough bars follow them.
			if (rightIndex >= Bars.Range.To)
				return;

			//массив свечей для проверки на фрактальную экстремальность
			var period = Range * 2 + 1;

			// E.g. Range 2 gives a window of 5 bars ending at index + 2, so the window spans index
			// - 2 to index + 2 with index in the middle.
			var topIndex = Series.Highest(rightIndex, period, PriceMode.High);
			// The bar is a top fractal only if Series.Highest picks it as the highest bar of that
			// window.
			if (topIndex == index)
				_fractalTopSeries[index] = bar.High;

			var bottomIndex = Series.Lowest(rightIndex, period, PriceMode.Low);
			if (bottomIndex == index)
				_fractalBottomSeries[index] = bar.Low;
		}

		private void FillSeries(int fromIndex, int toIndex)
		{
			int i;
			if (double.IsNaN(_currentHigh))
			{
				// Looks back at most MaxLookbackBars bars from fromIndex for the latest top; if
				// none is found, the level stays NaN and nothing is drawn until a top appears.
				for (i = fromIndex; i > fromIndex - MaxLookbackBars; i--)
				{
					if (!double.IsNaN(_fractalTopSeries[i]))
					{
						_currentHigh = _fractalTopSeries[i];
						break;
					}
				}
			}

			if (double.IsNaN(_currentLow))
			{
				for (i = fromIndex; i > fromIndex - MaxLookbackBars; i--)
				{
					if (!double.IsNaN(_fractalBottomSeries[i]))
					{
						_currentLow = _fractalBottomSeries[i];
						break;
					}
				}
			}

			i = fromIndex - Range;
			while (i < toIndex + Range && i <= Bars.Range.To)
			{
				// Each new fractal replaces the held level, and every bar from then on is written
				// with that level, which gives the step line.
				if (!double.IsNaN(_fractalTopSeries[i]))
					_currentHigh = _fractalTopSeries[i];

				if (!double.IsNaN(_currentHigh))
					TopSeries[i] = _currentHigh;

				if (!double.IsNaN(_fractalBottomSeries[i]))
					_currentLow = _fractalBottomSeries[i];

				if (!double.IsNaN(_currentLow))
					BottomSeries[i] = _currentLow;

				i++;
			}
		}
	}
}
