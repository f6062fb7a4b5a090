/*
 * Holds two ascending lookup tables and picks one row from each for DealHistogram's chart: a
 * duration scale from the longest deal span, and a value scale from the largest bar height. Both
 * lookups return the first row their predicate accepts and fall back to the final row when none
 * does.
 */
using System;
using System.Linq;
namespace Model
{
	public static class HistogramScales
	{
		/// <summary>
		/// Fifteen duration rows in ascending order. DealHistogram divides the chosen duration by
		/// 100 for its bin step, so 0.027 h (97.2 s) gives bins of 0.972 s. Only the four shortest
		/// rows set previousOutput, falling from 4 to 1.
		/// </summary>
		private static readonly HistogramDurationScale[] durationScales = new HistogramDurationScale[]
		{
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(0.027),
				previousOutput = 4
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(0.16),
				previousOutput = 3
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(1.6),
				previousOutput = 2
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(5.0),
				previousOutput = 1
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(10.0)
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(20.0)
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(40.0)
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(60.0)
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(80.0)
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(100.0)
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(240.0)
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(480.0)
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(960.0)
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(2400.0)
			},
			new HistogramDurationScale
			{
				versionList = System.TimeSpan.FromHours(85440.0)
			}
		};
		/// <summary>
		/// Twenty-four finite rows run from 0.001 up to 0.95, and each logDisposed is a tenth of
		/// its versionList, so a Y spacing of twice logDisposed splits the ceiling into five steps.
		/// previousOutput is 2 for the thousandths and 1 for the hundredths. From 0.1 on it is 0 on
		/// the tenths and 1 on the half-tenths between them. The closing NaN row acts as the
		/// fallback.
		/// </summary>
		private static readonly HistogramValueScale[] valueScales = new HistogramValueScale[]
		{
			new HistogramValueScale
			{
				versionList = 0.001,
				logDisposed = 0.0001,
				previousOutput = 2
			},
			new HistogramValueScale
			{
				versionList = 0.002,
				logDisposed = 0.0002,
				previousOutput = 2
			},
			new HistogramValueScale
			{
				versionList = 0.005,
				logDisposed = 0.0005,
				previousOutput = 2
			},
			new HistogramValueScale
			{
				versionList = 0.01,
				logDisposed = 0.001,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = 0.02,
				logDisposed = 0.002,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = 0.05,
				logDisposed = 0.005,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = 0.1,
				logDisposed = 0.01,
				previousOutput = 0
			},
			new HistogramValueScale
			{
				versionList = 0.15,
				logDisposed = 0.015,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = 0.2,
				logDisposed = 0.02,
				previousOutput = 0
			},
			new HistogramValueScale
			{
				versionList = 0.25,
				logDisposed = 0.025,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = 0.3,
				logDisposed = 0.03,
				previousOutput = 0
			},
			new HistogramValueScale
			{
				versionList = 0.35,
				logDisposed = 0.035,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = 0.4,
				logDisposed = 0.04,
				previousOutput = 0
			},
			new HistogramValueScale
			{
				versionList = 0.45,
				logDisposed = 0.045,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = 0.5,
				logDisposed = 0.05,
				previousOutput = 0
			},
			new HistogramValueScale
			{
				versionList = 0.55,
				logDisposed = 0.055,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = 0.6,
				logDisposed = 0.06,
				previousOutput = 0
			},
			new HistogramValueScale
			{
				versionList = 0.65,
				logDisposed = 0.065,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = 0.7,
				logDisposed = 0.07,
				previousOutput = 0
			},
			new HistogramValueScale
			{
				versionList = 0.75,
				logDisposed = 0.075,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = 0.8,
				logDisposed = 0.08,
				previousOutput = 0
			},
			new HistogramValueScale
			{
				versionList = 0.85,
				logDisposed = 0.085,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = 0.9,
				logDisposed = 0.09,
				previousOutput = 0
			},
			new HistogramValueScale
			{
				versionList = 0.95,
				logDisposed = 0.095,
				previousOutput = 1
			},
			new HistogramValueScale
			{
				versionList = double.NaN,
				logDisposed = double.NaN,
				previousOutput = 0
			}
		};
		public static HistogramDurationScale ClearSymbol(System.TimeSpan duration)
		{
			// Rows are scanned in order and the first one the predicate accepts for this duration
			// is returned. When none is accepted, the last row of 85440 hours is used.
			foreach (HistogramDurationScale scale in durationScales.Where((HistogramDurationScale c) => FileStreamFunctionType.FreeComponent(duration, c.versionList)))
			{
				return scale;
			}
			int length = durationScales.GetLength(0);
			return durationScales[length - 1];
		}
		public static HistogramValueScale SortProcess(double value)
		{
			// Checked in ascending order with value <= versionList, so the result is the smallest
			// ceiling at or above value; 0.012 picks 0.02. A value above 0.95, or NaN, fails every
			// comparison, including the one against the NaN row, and ends at the fallback below.
			foreach (HistogramValueScale scale in valueScales.Where((HistogramValueScale c) => value <= c.versionList))
			{
				return scale;
			}
			// GetLength(0) of this one-dimensional array is its length, so this returns the NaN
			// row.
			int length = valueScales.GetLength(0);
			return valueScales[length - 1];
		}
	}
}
