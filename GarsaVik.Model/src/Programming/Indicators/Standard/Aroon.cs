using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators.Standard {
	/// <summary>
	/// Осциллятор "Aroon".
	/// </summary>
	[LocalizableIndicatorLevel(0, "Indicator_Level_Min", typeof(Client.ResourcesLocalization.IndicatorResources))]
	[LocalizableIndicatorLevel(100, "Indicator_Level_Max", typeof(Client.ResourcesLocalization.IndicatorResources))]
	[LocalizableIndicator("Aroon_Name", "Aroon_Description", typeof(Client.ResourcesLocalization.IndicatorResources), MaxValue = 105, LevelsAllowed = true, 
		MinValue = -5)]
	public class Aroon : Indicator {
		/// <summary>
		/// Конструктор.
		/// </summary>
		public Aroon() {
		}

		/// <summary>
		/// Период.
		/// </summary>
		[LocalizableParameter("Indicator_Parameter_Period", typeof(Client.ResourcesLocalization.IndicatorResources), 44, MinValue = 1, DefaultValue = 10)]
		public int Period { get; set; }

		/// <summary>
		/// Серия значений индикатора "Aroon Up".
		/// </summary>
		[LocalizableSeries("Aroon_Series_Top", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.Blue)]
		public IIndicatorSeries UpSeries { get; set; }

		/// <summary>
		/// Серия значений индикатора ("Aroon Down").
		/// </summary>
		[LocalizableSeries("Aroon_Series_Bottom", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.Red)]
		public IIndicatorSeries DownSeries { get; set; }

		/// <summary>
		/// Минимальное количество баров, необходимое для расчёта.
		/// </summary>
		protected override int TotalPeriod {
			get { return Period; }
		}

		/// <summary>
		/// Расчёт индикатора.
		/// </summary>
		/// <param name="index">Индекс бара, для которого необходимо выполнить расчёт.</param>
		protected override void Calculate(int index) {

			// Highest and Lowest return bar indices, not prices.
			int iHighest = Series.Highest(index, Period, PriceMode.High);
			int iLowest = Series.Lowest(index, Period, PriceMode.Low);

			// The cast avoids integer division. With Period 10 and the high 3 bars back: (10 - 3)
			// / 10 * 100 = 70, and a high on the current bar gives 100.
			UpSeries[index] = (double)(Period - (index - iHighest)) / Period * 100;
			DownSeries[index] = (double)(Period - (index - iLowest)) / Period * 100;
		}
	}
}
