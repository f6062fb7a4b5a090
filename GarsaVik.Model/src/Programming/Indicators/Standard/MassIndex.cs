/*
 * Computes the Mass Index. Each bar's high-low range is smoothed by an EMA, that EMA is smoothed
 * again, and the ratio of the single to the double EMA is summed over the last PeriodSum bars.
 * Init creates three private series that hold these stages, so each EMA can read earlier values
 * and the sum can revisit past ratios.
 */
using GarsaVik.Model.Client.ResourcesLocalization;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Вывод на график индикатора Mass Index.
    /// </summary>
    [LocalizableIndicator(
        "MassIndex_Name", 
        "MassIndex_Description", 
        typeof(IndicatorResources), 
        LevelsAllowed = true)]
    public sealed class MassIndex : Indicator
    {
        /// <summary>
        /// Период усреднения для Exponential Moving Average.
        /// </summary>
        [LocalizableParameter(
            "MassIndex_Parameter_PeriodEma",
            typeof(IndicatorResources), 
            DefaultValue = 9, MinValue = 1)]
        public int PeriodEma { get; set; }

        /// <summary>
        /// Период, использующийся для расчета EMA результатов вычислений EMA.
        /// </summary>
        [LocalizableParameter(
            "MassIndex_Parameter_PeriodEmaOfEma", 
            typeof(IndicatorResources), 
            DefaultValue = 9, MinValue = 1)]
        public int PeriodEmaOfEma { get; set; }

        /// <summary>
        /// Период для суммирования результатов индикатора.
        /// </summary>
        [LocalizableParameter(
            "MassIndex_Parameter_PeriodSum", 
            typeof(IndicatorResources), 
            DefaultValue = 25, MinValue = 1)]
        public int PeriodSum { get; set; }

        /// <summary>
        /// Показатель.
        /// </summary>
        [LocalizableSeries(
            "Indicator_Series_Main", 
            typeof(IndicatorResources),
            Color = Color.Blue)]
        [MovingAverageSeries]
        public IIndicatorSeries MainSeries { get; set; }
       
         /// <inheritdoc />
        protected override int TotalPeriod
        {
            get { return PeriodEma; }
        }

        /// <inheritdoc />
        protected override bool DependsOnPreviousData
        {
            get { return true; }
        }

        /// <summary>
        /// These three series hold the range, its EMA and the EMA of that EMA. Calculate writes
        /// each one at the current index.
        /// </summary>
        private ISeries<double> _hlSeries;
        private ISeries<double> _emaSeries;
        private ISeries<double> _emaOfEmaSeries;
        /// <inheritdoc />
        protected override void Init()
        {
            _hlSeries = CreateSeries<double>();
            _emaSeries = CreateSeries<double>();
            _emaOfEmaSeries = CreateSeries<double>();
        }

        /// <inheritdoc />
        protected override void Calculate(int index)
        {
            var bar = Bars[index];
            _hlSeries[index] = bar.High - bar.Low;
            // Each EMA reads the series written just before it at this index, so the order is
            // fixed: range, then EMA, then EMA of EMA.
            var emaValue = Series.Ema(_hlSeries, index, PeriodEma);
            _emaSeries[index] = emaValue;
            var emaOfEmaValue = Series.Ema(_emaSeries, index, PeriodEmaOfEma);
            _emaOfEmaSeries[index] = emaOfEmaValue;
            var result = 0.0;
            // The window is PeriodSum bars ending at index; with the default 25 it runs from index
            // - 24 to index.
            for (var j = index - PeriodSum + 1; j <= index; j++)
            {
                var delta = _emaSeries[j] / _emaOfEmaSeries[j];
                // NaN ratios are left out, so early bars sum fewer terms. Example: 25 ratios of
                // 1.02 give 25.5, but if only 10 are defined the sum is 10.2.
                if (!double.IsNaN(delta))
                    result += delta;
            }
            MainSeries[index] = result;
        }
    }
}
