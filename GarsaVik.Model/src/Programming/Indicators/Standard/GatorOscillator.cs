/*
 * Builds the three lines of an Alligator into private series: moving averages of PriceMode, each
 * with its own period and pushed forward by its own shift. It then plots two histograms. Above
 * zero is the distance between jaws and teeth; below zero is the negated distance between teeth
 * and lips. Each histogram is split into an Up series, for bars where the gap widened or the
 * previous gap is NaN, and a Down series otherwise, with the unused one set to NaN. Calculate runs
 * the Alligator pass first because the oscillator pass reads those lines.
 */
namespace GarsaVik.Model.Programming.Indicators.Standard {
    using GarsaVik.Model.Client.ResourcesLocalization;

    [LocalizableIndicator("GatorOscillator_Name", "GatorOscillator_Description", typeof(IndicatorResources), LevelsAllowed = true, Precision = 5)]
    public class GatorOscillator : Indicator {
        /// <summary>
        /// The value at an index comes from the average that ended Shift bars earlier.
        /// </summary>
        private ISeries<double> _jawsValues;
        private ISeries<double> _teethValues;
        private ISeries<double> _lipsValues;
        /// <summary>
        /// Kept apart from the plotted series, so the previous bar's gap can be read whichever of
        /// Up or Down it went to.
        /// </summary>
        private ISeries<double> _positiveValues;
        private ISeries<double> _negativeValues;

        [LocalizableParameter("Alligator_Parameter_JawsPeriod", typeof(IndicatorResources), DefaultValue = 13, MinValue = 1)]
        public int JawsPeriod { get; set; }

        /// <summary>
        /// Shifts may be negative, which moves a line back in time instead.
        /// </summary>
        [LocalizableParameter("Alligator_Parameter_JawsShift", typeof(IndicatorResources), MaxValue = 1000, DefaultValue = 8, MinValue = -1000)]
        public int JawsShift { get; set; }

        [LocalizableParameter("Alligator_Parameter_TeethPeriod", typeof(IndicatorResources), DefaultValue = 8, MinValue = 1)]
        public int TeethPeriod { get; set; }

        [LocalizableParameter("Alligator_Parameter_TeethShift", typeof(IndicatorResources), MaxValue = 1000, DefaultValue = 5, MinValue = -1000)]
        public int TeethShift { get; set; }

        [LocalizableParameter("Alligator_Parameter_LipsPeriod", typeof(IndicatorResources), DefaultValue = 5, MinValue = 1)]
        public int LipsPeriod { get; set; }

        [LocalizableParameter("Alligator_Parameter_LipsShift", typeof(IndicatorResources), MaxValue = 1000, DefaultValue = 3, MinValue = -1000)]
        public int LipsShift { get; set; }

        [LocalizableParameter("Indicator_Parameter_Method", typeof(IndicatorResources), DefaultValue = MaMethods.Smma)]
        public MaMethods Method { get; set; }

        [LocalizableParameter("Indicator_Parameter_PriceMode", typeof(IndicatorResources), DefaultValue = GarsaVik.Model.Programming.Indicators.PriceMode.Median)]
        public PriceMode PriceMode { get; set; }

        [LocalizableSeries("GatorOscillator_Series_PositiveUp", typeof(IndicatorResources), Color = Color.DarkGreen, Style = SeriesStyle.Histogram)]
        public IIndicatorSeries PositiveSeriesUp { get; set; }

        [LocalizableSeries("GatorOscillator_Series_PositiveDown", typeof(IndicatorResources), Color = Color.Red, Style = SeriesStyle.Histogram)]
        public IIndicatorSeries PositiveSeriesDown { get; set; }

        [LocalizableSeries("GatorOscillator_Series_NegativeUp", typeof(IndicatorResources), Color = Color.DarkGreen, Style = SeriesStyle.Histogram)]
        public IIndicatorSeries NegativeSeriesUp { get; set; }

        [LocalizableSeries("GatorOscillator_Series_NegativeDown", typeof(IndicatorResources), Color = Color.Red, Style = SeriesStyle.Histogram)]
        public IIndicatorSeries NegativeSeriesDown { get; set; }

        /// <summary>
        /// The longest of the three periods, which is 13 with the defaults.
        /// </summary>
        protected override int TotalPeriod {
            get { return System.Math.Max(JawsPeriod, System.Math.Max(TeethPeriod, LipsPeriod)); }
        }

        protected override bool DependsOnPreviousData {
            get { return true; }
        }

        protected override void Init() {
            _jawsValues = this.CreateSeries<double>();
            _teethValues = this.CreateSeries<double>();
            _lipsValues = this.CreateSeries<double>();
            _positiveValues = this.CreateSeries<double>();
            _negativeValues = this.CreateSeries<double>();
        }

        protected override void Calculate(int fromIndex, int toIndex) {
            CalculateAlligator(fromIndex, toIndex);
            CalculateGatorOscillator(fromIndex, toIndex);
        }

        private void CalculateGatorOscillator(int fromIndex, int toIndex) {
            for (int index = fromIndex; index <= toIndex && index <= Bars.Range.To; index++) {
                if (IsCorruptedBar(index)) {
                    continue;
                }

                _positiveValues[index] = System.Math.Abs(_jawsValues[index] - _teethValues[index]);
                double current = _positiveValues[index];
                // For fromIndex this reads a gap stored before the current range. Example: a gap
                // of 0.0020 after 0.0015 goes to PositiveSeriesUp; an equal gap goes to Down,
                // because only a strictly larger gap counts as widening.
                double previous = _positiveValues[index - 1];
                if (double.IsNaN(previous) || current > previous) {
                    ((ISeries<double>)PositiveSeriesUp)[index] = current;
                    ((ISeries<double>)PositiveSeriesDown)[index] = double.NaN;
                } else {
                    ((ISeries<double>)PositiveSeriesDown)[index] = current;
                    ((ISeries<double>)PositiveSeriesUp)[index] = double.NaN;
                }

                // Negating the teeth-lips gap puts the second histogram below zero.
                _negativeValues[index] = -System.Math.Abs(_teethValues[index] - _lipsValues[index]);
                current = _negativeValues[index];
                previous = _negativeValues[index - 1];
                // Because these values are negative, current < previous means the gap widened;
                // -0.0006 after -0.0004 goes to the Up series.
                if (double.IsNaN(previous) || current < previous) {
                    ((ISeries<double>)NegativeSeriesUp)[index] = current;
                    ((ISeries<double>)NegativeSeriesDown)[index] = double.NaN;
                } else {
                    ((ISeries<double>)NegativeSeriesDown)[index] = current;
                    ((ISeries<double>)NegativeSeriesUp)[index] = double.NaN;
                }
            }
        }

        /// <summary>
        /// For a bar at index, jaws comes from index - JawsShift, so with positive shifts the lines
        /// at the start of a range depend on earlier passes.
        /// </summary>
        private void CalculateAlligator(int fromIndex, int toIndex) {
            for (int index = fromIndex; index <= toIndex; index++) {
                // Empty bars write nothing, leaving the shifted slots of all three lines as they
                // were.
                if (!Bars[index].IsEmpty) {
                    // With the defaults, the average ending at index is stored 8, 5 and 3 bars
                    // ahead, so at any bar jaws lags teeth and teeth lags lips. Writes reach up to
                    // toIndex plus each shift.
                    _jawsValues[index + JawsShift] = Series.Ma(index, JawsPeriod, PriceMode, Method);
                    _teethValues[index + TeethShift] = Series.Ma(index, TeethPeriod, PriceMode, Method);
                    _lipsValues[index + LipsShift] = Series.Ma(index, LipsPeriod, PriceMode, Method);
                }
            }
        }
    }
}
