/*
 * Draws two bands around a moving average of AppliedPrice, chosen by Method. The upper band sits
 * Deviation percent above the average and the lower band Deviation percent below it. Both are
 * moved Shift bars to the right.
 */
namespace GarsaVik.Model.Programming.Indicators.Standard {
    using GarsaVik.Model.Client.ResourcesLocalization;

    [LocalizableIndicator("Envelopes_Name", "Envelopes_Description", typeof(IndicatorResources), LevelsAllowed = true, Location = IndicatorLocation.Chart | IndicatorLocation.SeparateWindow)]
    public class Envelopes : Indicator {
        [LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), DefaultValue = 20, MinValue = 1)]
        public int Period { get; set; }

        [LocalizableParameter("Envelopes_Parameter_Deviation", typeof(IndicatorResources), MaxValue = 100d, DefaultValue = 1d, MinValue = 0.001, Mask = "F3", Increment = 0.001)]
        public double Deviation { get; set; }

        [LocalizableParameter("Indicator_Parameter_Shift", typeof(IndicatorResources), DefaultValue = 0, MinValue = 0)]
        public int Shift { get; set; }

        [LocalizableParameter("Indicator_Parameter_Method", typeof(IndicatorResources), DefaultValue = MaMethods.Sma)]
        public MaMethods Method { get; set; }

        [LocalizableParameter("Indicator_Parameter_PriceMode", typeof(IndicatorResources), DefaultValue = PriceMode.Close)]
        public PriceMode AppliedPrice { get; set; }

        [LocalizableSeries("Envelopes_Series_Top", typeof(IndicatorResources), Color = Color.Blue)]
        public IIndicatorSeries SeriesUp { get; set; }

        [LocalizableSeries("Envelopes_Series_Bottom", typeof(IndicatorResources), Color = Color.Red)]
        public IIndicatorSeries SeriesDown { get; set; }

        protected override int TotalPeriod {
            get { return Period; }
        }

        protected override void Calculate(int fromIndex, int toIndex) {
            // The loop starts Shift bars before fromIndex, so the first value written lands at
            // fromIndex. It continues Period bars past toIndex, capped at the last bar, so band
            // values after the range are refreshed as well.
            for (int index = fromIndex - Shift; index <= toIndex + Period && index <= Bars.Range.To; index++) {
                // A corrupted source bar leaves the shifted slot in both bands as it was.
                if (IsCorruptedBar(index)) {
                    continue;
                }
                // Example: an average of 1.2000 with Deviation 1 gives an upper band of 1.2120 and
                // a lower band of 1.1880, written at index + Shift.
                double average = Series.Ma(index, Period, AppliedPrice, Method);
                ((ISeries<double>)SeriesUp)[index + Shift] = average * (1d + Deviation / 100d);
                ((ISeries<double>)SeriesDown)[index + Shift] = average * (1d - Deviation / 100d);
            }
        }
    }
}
