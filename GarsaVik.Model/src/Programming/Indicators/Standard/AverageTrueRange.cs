using System;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators.Standard {
	/// <summary>
	/// Average True Range.
	/// </summary>
	[LocalizableIndicator("AverageTrueRange_Name", "AverageTrueRange_Description", typeof(Client.ResourcesLocalization.IndicatorResources), LevelsAllowed = true,
		Location = IndicatorLocation.SeparateWindow, Precision = 5)]
	public class AverageTrueRange : Indicator {
		/// <summary>
		/// Конструктор.
		/// </summary>
		public AverageTrueRange() {
		}

		/// <summary>
		/// "ATR"
		/// </summary>
		[MovingAverageSeries]
		[LocalizableSeries("Indicator_Series_Main", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.LightSeaGreen)]
		public IIndicatorSeries SeriesAtr { get; set; }

		/// <summary>
		/// Период.
		/// </summary>
		[LocalizableParameter("Indicator_Parameter_Period", typeof(Client.ResourcesLocalization.IndicatorResources), 50, DefaultValue = 14, MinValue = 1)]
		public int Period { get; set; }

		/// <summary>
		/// Минимальное количество баров, необходимое для расчёта.
		/// </summary>
		protected override int TotalPeriod {
			get { return Period; }
		}

		/// <summary>
		/// Рассчитывает значение индикатора для заданного бара.
		/// </summary>
		/// <param name="index">Индекс бара, для которого необходимо выполнить расчёт.</param>
		protected override void Calculate(int index) {

			int count = 0;
			double value = 0;

			// This is a plain average of true range over the last Period bars. It reads Bars[i -
			// 1], one bar before the window.
			for (int i = index - Period + 1; i <= index; i++) {

				Client.MarketData.Bar prevBar = Bars[i - 1];
				Client.MarketData.Bar currBar = Bars[i];

				// A bar with a non-positive or NaN close, on either side, is skipped and not
				// counted.
				if ( !(currBar.Close > 0) || !(prevBar.Close > 0)) {
					continue;
				}

				// Example: previous close 10, H 11, L 10.5 gives max(0.5, 1, 0.5) = 1.
				value += Math.Max(currBar.High - currBar.Low, Math.Max(Math.Abs(currBar.High - prevBar.Close), Math.Abs(currBar.Low - prevBar.Close)));
				count++;
			}

			// With no valid bars, the slot is left unwritten.
			if (count > 0) {
				SeriesAtr[index] = value / count;
			}

		}
	}
}
