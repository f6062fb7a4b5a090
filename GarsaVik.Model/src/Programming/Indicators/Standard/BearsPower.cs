using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators.Standard {
	/// <summary>
	/// Осциллятор Bears Power.
	/// </summary>
	[LocalizableIndicator("BearsPower_Name", "BearsPower_Description", typeof(Client.ResourcesLocalization.IndicatorResources), LevelsAllowed = true, 
		Location = IndicatorLocation.SeparateWindow, Precision = 5)]
	public class BearsPower : Indicator {
		/// <summary>
		/// Конструктор.
		/// </summary>
		public BearsPower() {
		}

		/// <summary>
		/// Серия значений индикатора.
		/// </summary>
		[LocalizableSeries("Indicator_Series_Main", typeof(Client.ResourcesLocalization.IndicatorResources), 
			Color = Color.Silver, Style = SeriesStyle.Histogram)]
		[MovingAverageSeries]
		public IIndicatorSeries SeriesMain { get; set; }

		/// <summary>
		/// Период для EMA.
		/// </summary>
		[LocalizableParameter("Indicator_Parameter_Period", typeof(Client.ResourcesLocalization.IndicatorResources), 49, DefaultValue = 13, MinValue = 1)]
		public int Period { get; set; }

		/// <summary>
		/// Цена для расчётов.
		/// </summary>
		[LocalizableParameter("Indicator_Parameter_PriceMode", typeof(Client.ResourcesLocalization.IndicatorResources), 55, DefaultValue = PriceMode.Close)]
		public PriceMode AppliedPrice { get; set; }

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
			// This is an EMA of the applied price over Period bars.
			double ema = Series.Ma(index, Period, AppliedPrice, MaMethods.Ema);

			// The value is negative when the low is under the EMA. Example: Low 1.1980 and EMA
			// 1.2000 give -0.0020.
			SeriesMain[index] = Bars[index].Low - ema;
		}
	}
}
