using System;
using GarsaVik.Model.Metadata;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.Indicators.Standard;

namespace GarsaVik.Model.Programming.Indicators.Standard {
	/// <summary>
	/// Осциллятор Chaikin Oscillator.
	/// </summary>
	[LocalizableIndicator("ChaikinOscillator_Name", "ChaikinOscillator_Description", typeof(Client.ResourcesLocalization.IndicatorResources), LevelsAllowed = true,
		Precision = 0)]
	public class ChaikinOscillator : Indicator {
		/// <summary>
		/// Конструктор.
		/// </summary>
		public ChaikinOscillator() {
		}

		/// <summary>
		/// Период медленной EMA.
		/// </summary>
		[LocalizableParameter("Indicator_Parameter_Period", typeof(Client.ResourcesLocalization.IndicatorResources), 45, DefaultValue = 10, MinValue = 1)]
		public int SlowEmaPeriod { get; set; }

		/// <summary>
		/// Период быстрой EMA.
		/// </summary>
		[LocalizableParameter("ChaikinVolatility_Parameter_EmaPeriod", typeof(Client.ResourcesLocalization.IndicatorResources), 51, DefaultValue = 3, MinValue = 1)]
		public int FastEmaPeriod { get; set; }

		/// <summary>
		/// Основная серия значений индикатора.
		/// </summary>
		[MovingAverageSeries]
		[LocalizableSeries("Indicator_Series_Main", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.Blue)]
		public IIndicatorSeries MainSeries { get; set; }

		private ISeries<double> _adValues;

		/// <summary>
		/// Индикатор опирается при расчёте на данные с предыдущих баров.
		/// </summary>
		protected override bool DependsOnPreviousData {
			get { return true; }
		}

		/// <summary>
		/// Минимальное количество баров, необходимое для расчёта.
		/// </summary>
		protected override int TotalPeriod {
			// This uses the larger of the two periods. Nothing requires FastEmaPeriod to be below
			// SlowEmaPeriod.
			get { return Math.Max(SlowEmaPeriod, FastEmaPeriod); }
		}

		/// <summary>
		/// Инициализация индикатора.
		/// </summary>
		protected override void Init() {
			_adValues = CreateSeries<double>();
		}

		/// <summary>
		/// Расчёт индикатора.
		/// </summary>
		/// <param name="index">Индекс бара, для которого необходимо выполнить расчёт.</param>
		protected override void Calculate(int index) {
			Client.MarketData.Bar bar = Bars[index];
			// An empty bar leaves its A/D slot and output unwritten.
			if (bar.IsEmpty) {
				return;
			}

			// This is the same close-location term as in Accumulation/Distribution. When High
			// equals Low, the double division gives NaN or infinity, which counts as 0 so that the
			// sum carries on.
			var currValue = ValueOrDefault((bar.Close - bar.Low - (bar.High - bar.Close)) * bar.TickCount / (bar.High - bar.Low), 0);
			var prevValue = _adValues[index - 1];
			// A NaN previous value restarts the running A/D sum from this bar.
			if (Double.IsNaN(prevValue)) {
				_adValues[index] = currValue;
			}
			else {
				_adValues[index] = currValue + prevValue;
			}

			// Both EMAs run over the accumulated A/D line rather than over price, so earlier A/D
			// values must already be stored.
			var slowEma = Series.Ema(_adValues, index, SlowEmaPeriod);
			var fastEma = Series.Ema(_adValues, index, FastEmaPeriod);

			MainSeries[index] = ValueOrDefault(fastEma - slowEma, 0);
		}
	}
}
