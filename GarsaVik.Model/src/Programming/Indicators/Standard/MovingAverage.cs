using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.ResourcesLocalization;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators.Standard
{
    /// <summary>
    /// Вывод на график индикатора MovingAverage.
    /// </summary>
    [LocalizableIndicator(
        "MovingAverage_Name",
        "MovingAverage_Description",
        typeof(IndicatorResources), LevelsAllowed = true,
        Location = IndicatorLocation.Chart | IndicatorLocation.SeparateWindow)]
    public class MovingAverage : Indicator
    {
        /// <summary>
        /// Показатель.
        /// </summary>
        [LocalizableSeries(
            "Indicator_Series_Main",
            typeof(IndicatorResources),
            //остальные данные по серии выводятся на основании данных наложенного индикатора
            Width = 2)]
        [MovingAverageSeries]
        public IIndicatorSeries SeriesMa { get; set; }
        
        /// <summary>
        /// Период усреднения.
        /// </summary>
        [LocalizableParameter(
            "Indicator_Parameter_Period",
            typeof(IndicatorResources), 
            DefaultValue = 10, MinValue = 1)]
        public int Period { get; set; }

        /// <summary>
        /// Сдвиг индикатора относительно графика цены.
        /// </summary>
        [LocalizableParameter(
            "Indicator_Parameter_Shift",
            typeof(IndicatorResources), 
            MaxValue = 1000, DefaultValue = 0, MinValue = -1000)]
        public int Shift { get; set; }

        /// <summary>
        /// Метод усреднения индикатора.
        /// </summary>
        [LocalizableParameter(
            "Indicator_Parameter_Method",
            typeof(IndicatorResources), 
            DefaultValue = MaMethods.Sma)]
        public MaMethods Method { get; set; }

        /// <summary>
        /// Тип цен, на которых основан расчет.
        /// </summary>
        [LocalizableParameter(
            "Indicator_Parameter_PriceMode",
            typeof(IndicatorResources), 
            DefaultValue = PriceMode.Close)]
        public PriceMode AppliedPrice { get; set; }

        /// <summary>
        /// Индикатор, на основании которого происходило наложение индикатора.
        /// </summary>
        public Indicator DataIndicator { get; private set; }

        /// <inheritdoc />
        protected override int TotalPeriod
        {
            // Warm-up equals the averaging period, whether the source is price or another
            // indicator's series.
            get { return Period; }
        }

        

        /// <summary>
        /// Uses the first indicator in this section as the source when the section has more than
        /// one indicator. Null means the average falls back to bar prices.
        /// </summary>
        private ISeries<double> GetIndicatorSeries()
        {
            // Throws if SetChart was never called, since _chart is set nowhere else.
            var indicators = _chart.Indicators.Where(i => i.SectionId == SectionId).ToList();
            ISeries<double> maSeries = null;
            if (indicators.Count > 1)
            {
                var propertiesList = GetMaVisualSeriesFromIndicator(indicators.First());
                maSeries = MakeCommonSeries(propertiesList);
            }
            if (maSeries == null)
            {//в случае отсутсвия главного индикатора, накладываем мувинг на цену
                // Forces the price mode to Close whenever no source series is found, which
                // overwrites the user's setting.
                AppliedPrice = PriceMode.Close;
            }

            return maSeries;
        }

        private List<ISeries<double>> _propertiesList = new List<ISeries<double>>();

        /// <summary>
        /// Collects every public property marked with MovingAverageSeries. A property that is not
        /// ISeries&lt;double&gt; makes the cast throw.
        /// </summary>
        private List<ISeries<double>> GetMaVisualSeriesFromIndicator(Indicator indicator)
        {//выделение маССерий из основного индикатора
            // The list is replaced on every call, so Calculate(int, int) always sees the latest
            // source.
            _propertiesList = new List<ISeries<double>>();
            var ps = indicator.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
            foreach (var p in ps)
            {
                var maSeries = p.GetCustomAttribute<MovingAverageSeriesAttribute>();
                if (maSeries != null)
                    _propertiesList.Add((ISeries<double>) p.GetValue(indicator));
            }
            if (_propertiesList.Count > 0)
            {
                // The handler is unsubscribed first so that replacing the source never leaves two
                // subscriptions.
                if (DataIndicator != null)
                {
                    DataIndicator.Changed -= DataIndicatorChanged;
                }
                DataIndicator = indicator;
                DataIndicator.Changed += DataIndicatorChanged;
            }
            return _propertiesList;
        }

        /// <summary>
        /// Rebuilds the source series whenever the source indicator reports a change.
        /// </summary>
        private void DataIndicatorChanged(object sender, EventArgs e)
        {
            _maSeries = GetIndicatorSeries();
        }
        
        private IChart _chart;

        /// <summary>
        /// Метод для передачи графика, на котором происходит добавление индиктора
        /// для наложения его на другие индикаторы.
        /// </summary>
        /// <param name="chartToDisplayOn">График, на котором происхоит добавление индикатора.</param>
        /// <note type="note">Нельзя использовать этот метод при добавлении индиктора на Split. На Split, при добавлении
        /// индиктора срабатывает код прорисовки индиктора без данного метода.</note>
        [Intellisense(false)]
        public void SetChart(IChart chartToDisplayOn)
        {
            _chart = chartToDisplayOn;
        }

        /// <summary>
        /// Merges several series into one: at each index the first series with a non-NaN value
        /// wins, so the order of the properties sets the priority.
        /// </summary>
        private ISeries<double> MakeCommonSeries(IReadOnlyList<ISeries<double>> series)
        {
            if (series.Count == 0) return null;
            if (series.Count == 1) return series[0];

            var from = series.Min(s => s.Range.From);
            var to = series.Max(s => s.Range.To);

            var result = new DataSeries<double>();
            for (int i = from; i <= to; ++i)
                foreach (var s in series)
                {
                    if (!double.IsNaN(s[i]))
                    {
                        result[i] = s[i];
                        break;
                    }
                }
            return result;
        }

        /// <inheritdoc />
        protected override void Calculate(int fromIndex, int toIndex)
        {
            if (_propertiesList.Count == 1)
            {
                _maSeries = _propertiesList[0];
            }
            else if (_propertiesList.Count == 0)
                _maSeries = null;
            else
            {
                // With several sources, the merge below copies into _maSeries in place, and the
                // first non-NaN series wins at each index.
                if (_maSeries == null) _maSeries = new DataSeries<double>();
                var from = int.MaxValue;
                foreach (var s in _propertiesList)
                {
                    from = Math.Min(from, s.Range.From);
                }
                for (var i = from; i <= toIndex; ++i)
                {
                    foreach (var s in _propertiesList)
                        if (!double.IsNaN(s[i]))
                        {
                            _maSeries[i] = s[i];
                            break;
                        }
                }
            }
            // Runs the per-bar Calculate(int) after the merged source is ready.
            base.Calculate(fromIndex, toIndex);
        }

        private ISeries<double> _maSeries;
        /// <inheritdoc />
        protected override void Calculate(int index)
        {
            // The source lookup runs only when the indicator belongs to a section and no source is
            // cached yet.
            if (SectionId != Guid.Empty && _maSeries == null)
            {
                _maSeries = GetIndicatorSeries();
            }

            // The output is written Shift bars away from the bar it is computed for.
            SeriesMa[index + Shift] = _maSeries == null
                ? Series.Ma(index, Period, AppliedPrice, Method)
                : Series.Ma(_maSeries, index, Period, Method);
        }
    }
}
