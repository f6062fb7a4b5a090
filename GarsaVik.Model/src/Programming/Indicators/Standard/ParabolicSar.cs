/*
 * Computes Parabolic SAR stop-and-reverse points for a range of bars and draws them as dots on the
 * chart. A pass either scans from just before fromIndex to find the first trending bar and places
 * a starting point, or restores the state saved at the latest reversal and restarts from that bar.
 * Each later bar moves the point toward the trend's extreme by an acceleration factor that grows
 * with each new extreme. The point is kept outside the previous two bars, and price crossing it
 * flips the trend, which is saved in _data for the next call.
 */
using GarsaVik.Model.Client.ResourcesLocalization;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
	[LocalizableIndicator("ParabolicSar_Name", "ParabolicSar_Description", typeof(IndicatorResources),
		LevelsAllowed = false, Location = IndicatorLocation.Chart)]
	public sealed class ParabolicSar : Indicator
	{
		/// <summary>
		/// Running state captured at a reversal bar: the trend before the flip, the factor, the
		/// extremes and the point computed for that bar.
		/// </summary>
		private class SarData
		{
			public readonly int Index;
			public readonly bool IsTrendUp;
			public readonly double LastHigh;
			public readonly double LastLow;
			public readonly double Coef;
			public readonly double Ep;
			public readonly double Sar;

			public SarData(int index, bool isTrendUp, double coef, double lastLow, double lastHigh, double ep, double sar)
			{
				Index = index;
				IsTrendUp = isTrendUp;
				LastHigh = lastHigh;
				LastLow = lastLow;
				Coef = coef;
				Ep = ep;
				Sar = sar;
			}
		}

		/// <summary>
		/// Latest reversal snapshot, replaced at each reversal, from which a later pass can restart
		/// instead of rescanning.
		/// </summary>
		private SarData _data;

		public ParabolicSar()
		{
		}

		[LocalizableParameter("ParabolicSar_MaxCoef", typeof(IndicatorResources), 44,
			MaxValue = 100.0, DefaultValue = 0.2, MinValue = 0.0, Mask = "F2", Increment = 0.01)]
		public double MaxCoef
		{
			get; set;
		}

		[LocalizableParameter("ParabolicSar_CoefStep", typeof(IndicatorResources), 50,
			MaxValue = 100.0, DefaultValue = 0.02, MinValue = 0.0, Mask = "F2", Increment = 0.01)]
		public double CoefStep
		{
			get; set;
		}

		[LocalizableSeries("Indicator_Series_Main", typeof(IndicatorResources),
			Color = Color.DarkTurquoise, Style = SeriesStyle.Dots)]
		public IIndicatorSeries SarSeries
		{
			get; set;
		}

		protected override bool DependsOnPreviousData
		{
			get { return true; }
		}

		protected override void Calculate(int fromIndex, int toIndex)
		{
			var isTrendUp = false;
			var ep = 0d;
			var coef = CoefStep;
			var lastHigh = double.MinValue;
			var lastLow = double.MaxValue;
			var lastSar = 0d;
			// Starts one bar before fromIndex because each trend test compares a bar with the bar
			// before it.
			var index = fromIndex - 1;
			var resumed = false;

			// With no snapshot, or one whose Sar is NaN, that lies after fromIndex or whose bar
			// before has no point (the series was cleared), the starting trend is found again by
			// scanning back from one bar before fromIndex; otherwise the stored state resumes.
			if (_data == null || double.IsNaN(_data.Sar) || _data.Index > fromIndex || double.IsNaN(SarSeries[_data.Index - 1]))
			{
				isTrendUp = true;
				for (; index <= toIndex; index++)
				{
					var currBar = Bars[index];
					var prevBar = Bars[index - 1];
					if (currBar.IsEmpty || prevBar.IsEmpty)
						continue;
					// The lowest low and highest high met during the scan become the extremes that
					// the first reversal jumps to.
					if (lastLow > currBar.Low) lastLow = currBar.Low;
					if (lastHigh < currBar.High) lastHigh = currBar.High;
					// A higher high with a higher low starts an uptrend, and a lower high with a
					// lower low starts a downtrend; any other bar keeps the scan going.
					if (currBar.High > prevBar.High && currBar.Low > prevBar.Low)
						break;
					if (currBar.High < prevBar.High && currBar.Low < prevBar.Low)
					{
						isTrendUp = false;
						break;
					}
				}

				// index is on the bar that ended the scan; the first point goes there, taken from
				// the bar before, and index then moves past it.
				var lastBar = Bars[index - 1];
				if (!lastBar.IsEmpty)
				{
					if (isTrendUp)
					{
						SarSeries[index] = lastBar.Low;
						ep = Bars[index].High;
					}
					else
					{
						SarSeries[index] = lastBar.High;
						ep = Bars[index].Low;
					}
				}
				index++;
			}
			else
			{
				isTrendUp = _data.IsTrendUp;
				ep = _data.Ep;
				lastHigh = _data.LastHigh;
				lastLow = _data.LastLow;
				coef = _data.Coef;
				lastSar = _data.Sar;
				// Restarts at the reversal bar itself, so that bar is tested again against the
				// point before it and written again.
				index = _data.Index;
				resumed = true;
			}

			while (index <= toIndex)
			{
				var currBar = Bars[index];
				if (!IsCorruptedBar(index))
				{
					// Crossing the previous point reverses the trend: the point jumps to the
					// extreme of the finished trend and the factor drops back to CoefStep.
					if (isTrendUp && currBar.Low < SarSeries[index - 1])
					{
						_data = new SarData(index, true, coef, currBar.Low, lastHigh, ep, lastSar);
						coef = CoefStep;
						isTrendUp = false;
						ep = currBar.Low;
						lastLow = currBar.Low;
						SarSeries[index] = lastHigh;
					}
					else if (!isTrendUp && currBar.High > SarSeries[index - 1])
					{
						_data = new SarData(index, false, coef, lastLow, currBar.High, ep, lastSar);
						coef = CoefStep;
						isTrendUp = true;
						ep = currBar.High;
						lastHigh = currBar.High;
						SarSeries[index] = lastLow;
					}
					else
					{
						// Moves the previous point toward the extreme, e.g. point 100, extreme 110
						// and factor 0.02 give 100.2; a factor raised below only takes effect from
						// the next bar.
						lastSar = SarSeries[index - 1] + coef * (ep - SarSeries[index - 1]);
						if (isTrendUp)
						{
							// On a new high the factor grows by CoefStep, e.g. 0.02, 0.04, 0.06,
							// but only while the sum stays within MaxCoef.
							if (ep < currBar.High && coef + CoefStep <= MaxCoef)
								coef += CoefStep;
							var prevBar = Bars[index - 1];
							if (!prevBar.IsEmpty)
							{
								// Only a calculation that scanned for its trend holds the point on its second bar;
								// one resumed from the snapshot carries on as the earlier pass did.
								if ((currBar.High < prevBar.High) && !resumed && (index - fromIndex == 2))
									lastSar = SarSeries[index - 1];
								// In an uptrend the point may not rise above the low of either of
								// the two previous bars.
								if (lastSar > prevBar.Low)
									lastSar = prevBar.Low;
							}
							var prevPrevBar = Bars[index - 2];
							if (lastSar > prevPrevBar.Low)
								lastSar = prevPrevBar.Low;

							// If the clamped point is above this bar's low, the trend reverses
							// here as in the direct crossing case, and lastSar is not written.
							if (lastSar > currBar.Low)
							{
								_data = new SarData(index, true, coef, currBar.Low, lastHigh, ep, lastSar);
								coef = CoefStep;
								isTrendUp = false;
								ep = currBar.Low;
								lastLow = currBar.Low;
								SarSeries[index] = lastHigh;
								index++;
								continue;
							}
							else if (ep < currBar.High)
							{
								ep = lastHigh = currBar.High;
							}
						}
						else
						{
							// Mirror of the uptrend branch: the factor grows on a new low, the
							// point may not fall below the previous highs, and a point under this
							// bar's high reverses to an uptrend.
							if (ep > currBar.Low && coef + CoefStep <= MaxCoef)
								coef += CoefStep;
							var prevBar = Bars[index - 1];
							if (!prevBar.IsEmpty)
							{
								if (currBar.Low < prevBar.Low && !resumed && (index - fromIndex == 2))
									lastSar = SarSeries[index - 1];
								if (lastSar < prevBar.High)
									lastSar = prevBar.High;
							}
							var prevPrevBar = Bars[index - 2];
							if (!prevBar.IsEmpty && lastSar < prevPrevBar.High)
								lastSar = prevPrevBar.High;
							if (lastSar < currBar.High)
							{
								_data = new SarData(index, false, coef, lastLow, currBar.High, ep, lastSar);
								coef = CoefStep;
								isTrendUp = true;
								ep = currBar.High;
								lastHigh = currBar.High;
								SarSeries[index] = lastLow;
								index++;
								continue;
							}
							else if (ep > currBar.Low)
							{
								ep = lastLow = currBar.Low;
							}
						}
						SarSeries[index] = lastSar;
					}
				}
				index++;
			}
		}
	}
}
