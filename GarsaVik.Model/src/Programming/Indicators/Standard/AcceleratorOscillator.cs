using System;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators.Standard {
	/// <summary>
	/// Осциллятор ускорения.
	/// </summary>
	[LocalizableIndicator("AcceleratorOscillator_Name", "AcceleratorOscillator_Description", typeof(Client.ResourcesLocalization.IndicatorResources), LevelsAllowed = true,
		Location = IndicatorLocation.SeparateWindow, Precision = 5)]
	public class AcceleratorOscillator : Indicator {
		private ISeries<double> _aoValues;
		private ISeries<double> _acValues;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public AcceleratorOscillator() {
		}

		/// <summary>
		/// Серия значений индикатора выше нуля и с ростом значения.
		/// </summary>
		[LocalizableSeries("AcceleratorOscillator_Series_Up", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.DarkGreen, Style = SeriesStyle.Histogram)]
		[MovingAverageSeries]
		public IIndicatorSeries SeriesUp { get; set; }

		/// <summary>
		/// Серия значений индикатора ниже нуля и с падением значения.
		/// </summary>
		[MovingAverageSeries]
		[LocalizableSeries("AcceleratorOscillator_Series_Down", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.Red, Style = SeriesStyle.Histogram)]
		public IIndicatorSeries SeriesDown { get; set; }

		/// <summary>
		/// Расчёт основан на значениях с предыдущих баров.
		/// </summary>
		protected override bool DependsOnPreviousData {
			get { return true; }
		}

		/// <summary>
		/// Инициализация индикатора.
		/// </summary>
		protected override void Init() {
			_aoValues = CreateSeries<double>();
			_acValues = CreateSeries<double>();
		}

		/// <summary>
		/// Расчёт индикатора.
		/// </summary>
		/// <param name="fromIndex">Индекс бара, с которого надо начать расчёт.</param>
		/// <param name="toIndex">Индекс последнего расчитанного бара.</param>
		protected override void Calculate(int fromIndex, int toIndex) {

			int i = fromIndex > 0 ? fromIndex : 1;

			// Draw reads index - 1, so the loop requires i > 0. A fromIndex of 0 or less starts
			// the calculation at bar 1. The loop also stops at the last
			// existing bar.
			while (i > 0 && i <= toIndex && i <= Bars.Range.To) {
				// A corrupted bar gets no values, and the next bar compares against whatever its
				// slot holds.
				if (!IsCorruptedBar(i)) {
					Calc(i);
					Draw(i);
				}
				i++;
			}
		}

		/// <summary>
		/// Расчитывает значения серий осциллятора ускорения.
		/// </summary>
		/// <param name="index">Индекс бара, для которого необходимо расчитать значения.</param>
		protected void Calc(int index) {

			// The AO value is the 5-bar SMA of the median price minus the 34-bar SMA.
			double aoValue = Series.Sma(index, 5, PriceMode.Median) - Series.Sma(index, 34, PriceMode.Median);
			_aoValues[index] = aoValue;
			// AC is AO minus the 5-bar SMA of AO. That SMA reads AO on earlier bars, so bars must
			// be computed in ascending order.
			double smaOfAoResult = Series.Sma(_aoValues, index, 5);
			_acValues[index] = aoValue - smaOfAoResult;
		}

		/// <summary>
		/// Рисует значения серий осциллятора ускорения.
		/// </summary>
		/// <param name="index">Индекс бара, для которого необходимо выполнить отрисовку серий.</param>
		protected void Draw(int index) {

			double acValue = _acValues[index];
			double prevAcValue = _acValues[index - 1];

			// A NaN previous value counts as rising, and an equal value goes to Down. On each
			// drawn bar exactly one of the two series holds a number and the other is NaN.
			if (Double.IsNaN(prevAcValue) || acValue > prevAcValue) {
				SeriesUp[index] = acValue;
				SeriesDown[index] = Double.NaN;
			}
			else {
				SeriesDown[index] = acValue;
				SeriesUp[index] = Double.NaN;
			}
		}
	}
}
