/*
 * Computes a directional movement indicator over a window of Period bars. For each bar in the
 * window, CalcValue compares that bar with the one before it and gives a positive and a negative
 * directional part, each scaled by a price range. Calculate averages these parts into SeriesDp and
 * SeriesDm. It also averages the normalized gap between the stored SeriesDp and SeriesDm values
 * into SeriesMain, and that reading of earlier results is why the calculation depends on previous
 * bars.
 */
using System;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.Indicators.Standard {
	/// <summary>
	/// Average Directional Movement.
	/// </summary>
	[LocalizableIndicator("AverageDirectionalMovement_Name", "AverageDirectionalMovement_Description",
		typeof(Client.ResourcesLocalization.IndicatorResources), LevelsAllowed = true)]
	public class AverageDirectionalMovement : Indicator {
		/// <summary>
		/// Конструктор.
		/// </summary>
		public AverageDirectionalMovement() {
		}

		/// <summary>
		/// Период.
		/// </summary>
		[LocalizableParameter("Indicator_Parameter_Period", typeof(Client.ResourcesLocalization.IndicatorResources), 43, DefaultValue = 14, MinValue = 1)]
		public int Period { get; set; }

		/// <summary>
		/// Цена.
		/// </summary>
		[LocalizableParameter("Indicator_Parameter_PriceMode", typeof(Client.ResourcesLocalization.IndicatorResources), 49, DefaultValue = PriceMode.Close)]
		public PriceMode AppliedPrice { get; set; }

		/// <summary>
		/// "ADM+DM".
		/// </summary>
		[LocalizableSeries("Indicator_Series_Main", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.LightSalmon)]
		public IIndicatorSeries SeriesMain { get; set; }

		/// <summary>
		/// "DI+".
		/// </summary>
		[LocalizableSeries("AverageDirectionalMovement_Series_PositiveDI", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.DarkOrange, DashStyle = LineDashStyle.Dash)]
		public IIndicatorSeries SeriesDp { get; set; }

		/// <summary>
		/// "DI-".
		/// </summary>
		[LocalizableSeries("AverageDirectionalMovement_Series_NegativeDI", typeof(Client.ResourcesLocalization.IndicatorResources), Color = Color.Teal, DashStyle = LineDashStyle.Dash)]
		public IIndicatorSeries SeriesDm { get; set; }

		/// <summary>
		/// Минимальное количество баров, необходимое для расчёта.
		/// </summary>
		protected override int TotalPeriod {
			get { return Period; }
		}

		/// <summary>
		/// Расчёт индикатора опирается на данные с предыдущих баров.
		/// </summary>
		protected override bool DependsOnPreviousData {
			get { return true; }
		}

		/// <summary>
		/// Рассчитывает значение индикатора для заданного бара.
		/// </summary>
		/// <param name="index">Индекс бара, для которого необходимо выполнить расчёт.</param>
		protected override void Calculate(int index) {

			int count = 0;
			double dv = 0;
			double dp = 0;
			double dm = 0;
			// The window covers the Period bars ending at index. For example, Period 14 and index
			// 20 give bars 7 to 20.
			for (int i = index - Period + 1; i <= index; i++) {

				DiValue diValue;
				// Bars that CalcValue rejects are skipped and do not count toward the divisor.
				if ( !CalcValue(i, out diValue)) {
					continue;
				}

				dv += diValue.Dp;
				dp += diValue.Dm;
				// When both stored values are zero or NaN, the bar adds nothing to dm but is still
				// counted.
				if (SeriesDp[i] + SeriesDm[i] > 0) {
					dm += Math.Abs(SeriesDp[i] - SeriesDm[i]) / (SeriesDp[i] + SeriesDm[i]);
				}
				count++;
			}

			// If every bar in the window was rejected, all three series keep what they already
			// held at index.
			if (count <= 0) {
				return;
			}

			SeriesDp[index] = dv / count;
			SeriesDm[index] = dp / count;
			SeriesMain[index] = dm / count;
		}

		private struct DiValue {
			public double Dp;
			public double Dm;
		}

		private bool CalcValue(int index, out DiValue dv) {

			dv = new DiValue();

			if (index - 1 < Bars.Range.From) {
				return false;
			}

			// The reference price is the applied price of the previous bar, not the current one.
			double currPrice = GetPrice(Bars[index - 1], AppliedPrice);

			Client.MarketData.Bar prevBar = Bars[index - 1];
			Client.MarketData.Bar currBar = Bars[index];


			// The negated comparisons also reject NaN prices.
			if ( !(currPrice > 0) || !(prevBar.Close > 0) || !(currBar.Close > 0)) {
				return false;
			}

			double hmh = currBar.High - prevBar.High;
			if (hmh < 0) {
				hmh = 0;
			}

			double lml = prevBar.Low - currBar.Low;
			if (lml < 0) {
				lml = 0;
			}

			// The range is the largest of three values: the current high's distance from the
			// reference price, the current low's distance from it, and the bar's own span. With
			// high 10, low 8 and reference 7 this gives max(3, 1, 2) = 3.
			double dist = Math.Max(Math.Abs(currBar.High - currPrice), Math.Abs(currBar.Low - currPrice));
			dist = Math.Max(dist, currBar.High - currBar.Low);
			if (dist > 0) {
				// Only the larger move is kept, and equal moves leave both parts at zero. With hmh
				// 2, lml 1 and dist 4, Dp is 0.5 and Dm is 0.
				if (hmh > lml)
					dv.Dp = hmh / dist;
				if (lml > hmh)
					dv.Dm = lml / dist;
			}
			return true;
		}
	}
}
