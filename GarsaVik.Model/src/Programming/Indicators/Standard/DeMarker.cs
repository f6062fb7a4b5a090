/*
 * Compares upward and downward pressure over Period bars. For each bar whose pair with the
 * previous bar is accepted, it takes how far the high rose and how far the low fell. Both are
 * summed across the window, and the share of the rise sum, a value from 0 to 1, goes to
 * SeriesMain.
 */
namespace GarsaVik.Model.Programming.Indicators.Standard {
    using GarsaVik.Model.Client.MarketData;
    using GarsaVik.Model.Client.ResourcesLocalization;

    [LocalizableIndicator("DeMarker_Name", "DeMarker_Description", typeof(IndicatorResources), LevelsAllowed = true)]
    public sealed class DeMarker : Indicator {
        [LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        [MovingAverageSeries]
        [LocalizableSeries("Indicator_Series_Main", typeof(IndicatorResources), Color = Color.DarkKhaki)]
        public IIndicatorSeries SeriesMain { get; set; }

        protected override bool DependsOnPreviousData {
            get { return true; }
        }

        protected override int TotalPeriod {
            get { return Period; }
        }

        protected override void Calculate(int index) {
            // Counts only pairs that CalcValue accepts; if none qualifies, the bar is left
            // unwritten.
            int count = 0;
            double sumMax = 0d;
            double sumMin = 0d;
            for (int i = index - Period + 1; i <= index; i++) {
                DiValue value;
                if (CalcValue(i, out value)) {
                    sumMax += value.Dp;
                    sumMin += value.Dm;
                    count++;
                }
            }
            // Example: rises summing 0.0030 and falls summing 0.0010 give 0.0030 / 0.0040 = 0.75.
            // When both sums are zero the ratio is NaN, and 0 is passed as the fallback.
            if (count > 0) {
                ((ISeries<double>)SeriesMain)[index] = ValueOrDefault(sumMax / (sumMax + sumMin), 0d);
            }
        }

        /// <summary>
        /// Reads the bar before index too, so the first bar of the window reaches one bar further
        /// back than Period. A pair where either close is not positive is rejected.
        /// </summary>
        private bool CalcValue(int index, out DiValue dv) {
            Bar previous = Bars[index - 1];
            Bar current = Bars[index];
            if (previous.Close > 0d && current.Close > 0d) {
                double deMax = current.High - previous.High;
                // Moves in the wrong direction clamp to zero, so a falling high adds nothing to
                // the rise sum and a rising low adds nothing to the fall sum.
                if (deMax < 0d) {
                    deMax = 0d;
                }
                double deMin = previous.Low - current.Low;
                if (deMin < 0d) {
                    deMin = 0d;
                }
                dv = new DiValue { Dp = deMax, Dm = deMin };
                return true;
            }
            dv = default(DiValue);
            return false;
        }

        private struct DiValue {
            public double Dp;
            public double Dm;
        }
    }
}
