using System;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators.Standard {
	/// <summary>
	/// "Acculumation/Distribution".
	/// </summary>
	[LocalizableIndicator("AccumulationDistribution_Name", "AccumulationDistribution_Description", typeof(Client.ResourcesLocalization.IndicatorResources), LevelsAllowed = true,
		Precision = 0)]
	public class AccumulationDistribution : Indicator {
		/// <summary>
		/// Конструктор.
		/// </summary>
		public AccumulationDistribution() {
		}

		/// <summary>
		/// "Accumulation/Distribution"
		/// </summary>
		[LocalizableSeries("Indicator_Series_Main", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.DarkKhaki)]
		[MovingAverageSeries]
		public IIndicatorSeries MainSeries { get; set; }

		/// <summary>
		/// Расчёт индикатора опирается на данные с предыдущих баров.
		/// </summary>
		protected override bool DependsOnPreviousData {
			get { return true; }
		}

		/// <summary>
		/// Расчёт индикатора.
		/// </summary>
		/// <param name="index">Индекс бара, для которого необходимо выполнить расчёт.</param>
		protected override void Calculate(int index) {

			Client.MarketData.Bar bar = Bars[index];
			// Example: H=10, L=8, C=9.5, 100 ticks gives (1.5 - 0.5) * 100 / 2 = 50. When High
			// equals Low, the double division yields NaN or infinity instead of throwing.
			var currValue = (bar.Close - bar.Low - (bar.High - bar.Close)) * bar.TickCount / (bar.High - bar.Low);
			var prevValue = MainSeries[index - 1];
			// The line is a running total. A NaN previous value, on the first bar or after a gap,
			// restarts the sum from this bar.
			if (Double.IsNaN(prevValue)) {
				MainSeries[index] = ValueOrDefault(currValue, 0);
				return;
			}

			MainSeries[index] = ValueOrDefault(ValueOrDefault(currValue, 0) + prevValue, 0);
		}
	}
}
