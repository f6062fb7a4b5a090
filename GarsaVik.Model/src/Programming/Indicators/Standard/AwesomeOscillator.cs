using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators.Standard {
	/// <summary>
	/// Индкатор «Awesome Oscillator».
	/// </summary>
	[LocalizableIndicator("AwesomeOscillator_Name", "AwesomeOscillator_Description", typeof(Client.ResourcesLocalization.IndicatorResources), LevelsAllowed = true,
		Location = IndicatorLocation.SeparateWindow, Precision = 5)]
	public class AwesomeOscillator : Indicator {

		private ISeries<double> _aoValues;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public AwesomeOscillator() {
		}

		/// <summary>
		/// Серия значений индикатора выше нуля и с ростом значения.
		/// </summary>
		[LocalizableSeries("AwesomeOscillator_Series_Up", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.DarkGreen, Style = SeriesStyle.Histogram)]
		[MovingAverageSeries]
		public IIndicatorSeries SeriesUp { get; set; }

		/// <summary>
		/// Серия значений индикатора ниже нуля и с падением значения.
		/// </summary>
		[LocalizableSeries("AwesomeOscillator_Series_Down", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.Red, Style = SeriesStyle.Histogram)]
		[MovingAverageSeries]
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
		}

		/// <summary>
		/// Расчёт индикатора.
		/// </summary>
		/// <param name="fromIndex">Индекс бара, с которого надо начинать расчёт.</param>
		/// <param name="toIndex">Индекс последнего расчитанного бара.</param>
		protected override void Calculate(int fromIndex, int toIndex) {

			int i = fromIndex > 0 ? fromIndex : 1;

			// Draw reads index - 1, so i must be positive. A fromIndex of 0 or less starts the
			// calculation at bar 1, and the loop stops at the last existing bar.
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
		/// Расчитывает значения серий индикатора «Awesome Oscillator».
		/// </summary>
		/// <param name="index">Индекс бара, для которого необходимо расчитать значения.</param>
		protected void Calc(int index) {
			// Example: SMA5 of the median 1.2050 and SMA34 of 1.2000 give 0.0050.
			var aoValue = Series.Sma(index, 5, PriceMode.Median) - Series.Sma(index, 34, PriceMode.Median);
			_aoValues[index] = aoValue;
		}

		/// <summary>
		/// Рисует значения серий индикатора «Awesome Oscillator».
		/// </summary>
		/// <param name="index">Индекс бара, для которого необходимо выполнить отрисовку серий.</param>
		protected void Draw(int index) {

			var currValue = _aoValues[index];
			var prevValue = _aoValues[index - 1];

			// The split depends only on the change from the previous bar, not on the sign. A NaN
			// previous value counts as rising, and an equal value goes to Down.
			if (double.IsNaN(prevValue) || (currValue > prevValue)) {
				SeriesUp[index] = currValue;
				SeriesDown[index] = double.NaN;
			}
			else {
				SeriesDown[index] = currValue;
				SeriesUp[index] = double.NaN;
			}
		}
	}
}
