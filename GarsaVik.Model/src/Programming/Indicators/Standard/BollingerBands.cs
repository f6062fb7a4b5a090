using System;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators.Standard {
	/// <summary>
	/// Полосы Боллинджера.
	/// </summary>
	[LocalizableIndicator("BollingerBands_Name", "BollingerBands_Description", typeof(Client.ResourcesLocalization.IndicatorResources), LevelsAllowed = true,
		Location = IndicatorLocation.Chart | IndicatorLocation.SeparateWindow)]
	public class BollingerBands : Indicator {
		/// <summary>
		/// Конструктор.
		/// </summary>
		public BollingerBands() {
		}

		/// <summary>
		/// Период.
		/// </summary>
		[LocalizableParameter("Indicator_Parameter_Period", typeof(Client.ResourcesLocalization.IndicatorResources), 43, DefaultValue = 20, MinValue = 1)]
		public int Period { get; set; }

		/// <summary>
		/// Отклонение.
		/// </summary>
		[LocalizableParameter("BollingerBands_Parameter_Deviation", typeof(Client.ResourcesLocalization.IndicatorResources), 49, 
			MaxValue = 100, DefaultValue = 2, MinValue = 1, Mask = "F2", Increment = 0.01)]
		public double Deviation { get; set; }

		/// <summary>
		/// Сдвиг на баров.
		/// </summary>
		[LocalizableParameter("Indicator_Parameter_Shift", typeof(Client.ResourcesLocalization.IndicatorResources), 55, DefaultValue = 0, MinValue = 0)]
		public int Shift { get; set; }

		/// <summary>
		/// Цена.
		/// </summary>
		[LocalizableParameter("Indicator_Parameter_PriceMode", typeof(Client.ResourcesLocalization.IndicatorResources), 61, DefaultValue = PriceMode.Close)]
		public PriceMode AppliedPrice { get; set; }

		/// <summary>
		/// Серия значений индикатора (верхняя граница).
		/// </summary>
		[LocalizableSeries("BollingerBands_Series_Top", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.DarkSeaGreen)]
		public IIndicatorSeries SeriesUp { get; set; }

		/// <summary>
		/// Серия значений индикатора (нижняя граница).
		/// </summary>
		[LocalizableSeries("BollingerBands_Series_Bottom", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.DarkSeaGreen)]
		public IIndicatorSeries SeriesDown { get; set; }

		/// <summary>
		/// Серия значений индикатора (центра).
		/// </summary>
		[LocalizableSeries("BollingerBands_Series_Middle", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.DarkSeaGreen)]
		public IIndicatorSeries SeriesCenter { get; set; }

		/// <summary>
		/// Минимальное количество баров, необходимое для расчёта.
		/// </summary>
		protected override int TotalPeriod {
			get { return Period; }
		}

		/// <summary>
		/// Выполняет расчёт значения индикатора.
		/// </summary>
		/// <param name="fromIndex">Индекс бара, с которого необходимо рассчитывать значение индикатора.</param>
		/// <param name="toIndex">Индекс последнего расчитанного бара.</param>
		protected override void Calculate(int fromIndex, int toIndex) {

			int i = fromIndex;

			// The loop runs up to Period bars past toIndex but never beyond the last existing bar.
			while (i <= toIndex + Period && i <= Bars.Range.To) {
				if (!IsCorruptedBar(i)) {
					var sma = Series.Sma(i, Period, AppliedPrice);
					// Results land Shift bars to the right of the bar they are computed from. With
					// Shift 0 they land on the bar itself.
					SeriesCenter[i + Shift] = sma;
					int bars = 0;
					double dTmp = 0.0;

					for (int j = i - Period + 1; j <= i; j++) {
						double temp = GetPrice(Bars[j], AppliedPrice);
						// Non-positive or NaN prices are left out of both the sum and the count.
						if (temp > 0) {
							dTmp += (temp - sma) * (temp - sma);
							bars++;
						}
					}
					// With no valid prices the bands stay unwritten while the centre is already
					// set. Example: Deviation 2, SMA 100, mean square 4 gives 104 and 96.
					if (bars > 0) {
						SeriesUp[i + Shift] = sma + Deviation * Math.Sqrt(dTmp / bars);
						SeriesDown[i + Shift] = sma - Deviation * Math.Sqrt(dTmp / bars);
					}
				}
				i++;
			}
		}
	}
}
