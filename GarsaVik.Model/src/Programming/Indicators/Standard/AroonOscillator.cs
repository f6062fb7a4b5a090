using System;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators.Standard {
	/// <summary>
	/// Осциллятор "Aroon".
	/// </summary>
	[LocalizableIndicator("AroonOscillator_Name", "AroonOscillator_Description", typeof(Client.ResourcesLocalization.IndicatorResources), LevelsAllowed = true)]
	public class AroonOscillator : Indicator {
		/// <summary>
		/// Конструктор.
		/// </summary>
		public AroonOscillator() {
		}

		/// <summary>
		/// Период.
		/// </summary>
		[LocalizableParameter("Indicator_Parameter_Period", typeof(Client.ResourcesLocalization.IndicatorResources), 42, MinValue = 1, DefaultValue = 10)]
		public int Period { get; set; }

		/// <summary>
		/// Серия значений индикатора выше нуля и с ростом значения.
		/// </summary>
		[LocalizableSeries("Aroon_Series_Top", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.Blue, Style = SeriesStyle.Histogram)]
		[MovingAverageSeries]
		public IIndicatorSeries PositiveSeries { get; set; }

		/// <summary>
		/// Серия значений индикатора ниже нуля и с падением значения.
		/// </summary>
		[LocalizableSeries("Aroon_Series_Bottom", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.Red, Style = SeriesStyle.Histogram)]
		[MovingAverageSeries]
		public IIndicatorSeries NegativeSeries { get; set; }

		/// <summary>
		/// Минимальное количество баров, необходимое для расчёта.
		/// </summary>
		protected override int TotalPeriod {
			get { return Period; }
		}

		/// <summary>
		/// Выполняет расчёт значения индикатора.
		/// </summary>
		/// <param name="index">Индекс бара, для которого необходимо рассчитать значение индикатора.</param>
		protected override void Calculate(int index) {

			// These are bar indices returned by Highest and Lowest, held as doubles.
			double iHighest = Series.Highest(index, Period, PriceMode.High);
			double iLowest = Series.Lowest(index, Period, PriceMode.Low);

			// The value is positive when the high is more recent than the low. With Period 10,
			// high at bar 48 and low at bar 45: (48 - 45) / 10 * 100 = 30.
			double value = (iHighest - iLowest) / Period * 100;

			// Zero goes to NegativeSeries. On each bar one series holds the value and the other is
			// NaN.
			if (value > 0) {
				PositiveSeries[index] = value;
				NegativeSeries[index] = Double.NaN;
			}
			else {
				NegativeSeries[index] = value;
				PositiveSeries[index] = Double.NaN;
			}
		}
	}
}
