/*
 * Builds two duration histograms of deals, one for the profit side and one for the loss side, plus
 * the axis settings for a chart of them. SplitAddin takes a duration scale from the longest deal
 * and lays out 100 equal bins over it. It then walks the deals in order with a running balance,
 * placing each one through FindBin and AddDeal. FinalizeBins keeps the filled bins and derives
 * their values, and ConfigureChart sizes both axes from HistogramScales.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Model
{
	public sealed class DealHistogram
	{
		/// <summary>
		/// Bins per side. Since step is a hundredth of the scale's duration, the bins span the
		/// whole scale.
		/// </summary>
		private const int BinCount = 100;
		/// <summary>
		/// These lambdas are built on first use and kept in static fields for every later call.
		/// </summary>
		private static Func<IHistogramBin, decimal> maxValueSelector;
		private static Func<IHistogramBin, decimal> minValueSelector;
		private static Func<IHistogramBin, bool> nonEmptyFilter;
		private static Func<IHistogramBin, double> argumentSelector;
		public static void SplitAddin<TDeal>(ICollection<TDeal> deals, decimal balance, out IList<IHistogramBin> profitBins, out IList<IHistogramBin> lossBins, out HistogramChartSettings chartSettings) where TDeal : BitmapConverterFunctionType
		{
			chartSettings = new HistogramChartSettings();
			// When the balance check against zero holds, or there are no deals, both lists come
			// back empty and chartSettings keeps its defaults, because ConfigureChart is never
			// reached.
			if (FunctionHelperFunctionType.FreeComponent(balance, 0m) || (deals == null || deals.Count == 0))
			{
				profitBins = new List<IHistogramBin>();
				lossBins = new List<IHistogramBin>();
				return;
			}
			TimeSpan maxDuration = System.Linq.Enumerable.Max<TDeal, TimeSpan>(deals, GetDuration<TDeal>);
			HistogramDurationScale scale = HistogramScales.ClearSymbol(maxDuration);
			// Example: a 5-hour scale gives a spacing of 0.5 h and a step of 0.05 h, so the bins
			// start at 0, 0.05, … 4.95.
			double spacing = scale.versionList.TotalHours / 10.0;
			double step = spacing / 10.0;
			List<IHistogramBin> profits = new List<IHistogramBin>(BinCount);
			List<IHistogramBin> losses = new List<IHistogramBin>(BinCount);
			for (int index = 0; index < BinCount; index++)
			{
				double argument = step * (double)index;
				HistogramBin profitBin = new HistogramBin(argument);
				HistogramBin lossBin = new HistogramBin(argument);
				profits.Add(profitBin);
				losses.Add(lossBin);
			}
			foreach (TDeal deal in deals)
			{
				double hours = StreamEventArgsFunctionType.FreeComponent(deal.DateClosed, deal.DateCreated).TotalHours;
				// Deals with a negative span are skipped and leave balance untouched.
				if (!(hours < 0.0))
				{
					// The balance is updated before percent is taken. Each deal's percent is
					// therefore measured against a balance that already folds in its own profit
					// and that of every earlier kept deal, so deal order changes the results.
					balance = EditorDictionaryFunctionType.FreeComponent(balance, deal.Profit);
					decimal percent = DeviceCollectionFunctionType.FreeComponent(balance, 0m) ? 0m : NodeSerializerFunctionType.FreeComponent(deal.Profit, System.Math.Abs(balance));
					IHistogramBin bin = FindBin(hours, step, PageEventArgsFunctionType.FreeComponent(percent, 0m) ? profits : losses);
					AddDeal(bin.Data, percent, deal);
				}
			}
			profitBins = FinalizeBins(profits);
			lossBins = FinalizeBins(losses);
			// step doubles as the bar width, so each bar fills its bin.
			ConfigureChart(chartSettings, profitBins, lossBins, step, spacing, scale.previousOutput);
		}
		/// <summary>
		/// X runs from 5% of a grid spacing below zero up to 10.05 spacings, so ten grid steps
		/// cover the scale with a small margin; a spacing of 0.5 gives -0.025 to 5.025. Y is
		/// symmetric around zero and sized from the larger of the top profit Value and the
		/// magnitude of the lowest loss Value.
		/// </summary>
		private static void ConfigureChart(HistogramChartSettings chart, IList<IHistogramBin> profitBins, IList<IHistogramBin> lossBins, double barWidth, double spacing, int precision)
		{
			decimal maxProfit = 0m;
			decimal maxLoss = 0m;
			if (System.Linq.Enumerable.Any<IHistogramBin>(profitBins))
			{
				if (maxValueSelector == null)
				{
					maxValueSelector = ((IHistogramBin bin) => bin.Data.Value);
				}
				maxProfit = System.Linq.Enumerable.Max<IHistogramBin>(profitBins, maxValueSelector);
			}
			if (System.Linq.Enumerable.Any<IHistogramBin>(lossBins))
			{
				if (minValueSelector == null)
				{
					minValueSelector = ((IHistogramBin bin) => bin.Data.Value);
				}
				maxLoss = System.Math.Abs(System.Linq.Enumerable.Min<IHistogramBin>(lossBins, minValueSelector));
			}
			chart.BarWidth = barWidth;
			chart.BarsGridAxisXPrecision = precision;
			chart.BarsGridAxisXSpacing = spacing;
			chart.BarsGridAxisXMin = -chart.BarsGridAxisXSpacing * 0.05;
			chart.BarsGridAxisXMax = chart.BarsGridAxisXSpacing * 10.05;
			double value = (double)PluginFactoryFunctionType.FreeComponent(System.Math.Max(maxProfit, maxLoss));
			HistogramValueScale valueScale = HistogramScales.SortProcess(value);
			// The NaN row comes back when no finite row fits. Y is then sized straight from value,
			// with five grid steps above zero. Otherwise the row's ceiling sets the range and
			// twice its step sets the spacing; a value of 0.27 picks 0.3, giving a spacing of 0.06
			// and a range of -0.315 to 0.315.
			if (double.IsNaN(valueScale.logDisposed))
			{
				chart.BarsGridAxisYMin = -value * 1.05;
				chart.BarsGridAxisYMax = value * 1.05;
				chart.BarsGridAxisYSpacing = chart.BarsGridAxisYMax / 5.0;
			}
			else
			{
				chart.BarsGridAxisYSpacing = valueScale.logDisposed * 2.0;
				chart.BarsGridAxisYMin = -valueScale.versionList * 1.05;
				chart.BarsGridAxisYMax = valueScale.versionList * 1.05;
			}
			chart.BarsGridAxisYPrecision = valueScale.previousOutput;
		}
		/// <summary>
		/// Drops bins whose Total fails the check against zero, then derives Value from
		/// TotalPercent and DealsCount, and AverageProfit from Total and DealsCount. Value keeps
		/// its sign for ConfigureChart, while the other statistics are stored as magnitudes. The
		/// bins are changed in place and keep their order.
		/// </summary>
		private static IList<IHistogramBin> FinalizeBins(IEnumerable<IHistogramBin> bins)
		{
			List<IHistogramBin> result = new List<IHistogramBin>();
			if (nonEmptyFilter == null)
			{
				nonEmptyFilter = ((IHistogramBin bin) => BuilderHelperFunctionType.FreeComponent(bin.Data.Total, 0m));
			}
			foreach (IHistogramBin current in System.Linq.Enumerable.Where<IHistogramBin>(bins, nonEmptyFilter))
			{
				HistogramBinData data = current.Data;
				data.Value = NodeSerializerFunctionType.FreeComponent(data.TotalPercent, TextFileInvokerFunctionType.FreeComponent(data.DealsCount));
				data.AverageProfitPercent = System.Math.Abs(data.Value);
				data.AverageProfit = System.Math.Abs(NodeSerializerFunctionType.FreeComponent(data.Total, TextFileInvokerFunctionType.FreeComponent(data.DealsCount)));
				data.MaxProfit = System.Math.Abs(data.MaxProfit);
				data.MaxProfitPercent = System.Math.Abs(data.MaxProfitPercent);
				data.MinProfit = System.Math.Abs(data.MinProfit);
				data.MinProfitPercent = System.Math.Abs(data.MinProfitPercent);
				result.Add(current);
			}
			return result;
		}
		/// <summary>
		/// While TimeMin or TimeMax is null, the first deal's span is taken outright; only later
		/// deals are compared against it.
		/// </summary>
		private static void AddDeal(HistogramBinData data, decimal percent, BitmapConverterFunctionType deal)
		{
			data.Total = EditorDictionaryFunctionType.FreeComponent(data.Total, deal.Profit);
			data.TotalPercent = EditorDictionaryFunctionType.FreeComponent(data.TotalPercent, percent);
			data.DealsCount += 1;
			TimeSpan duration = StreamEventArgsFunctionType.FreeComponent(deal.DateClosed, deal.DateCreated);
			TimeSpan? current = data.TimeMin;
			if (!current.HasValue)
			{
				data.TimeMin = new TimeSpan?(duration);
			}
			else
			{
				TimeSpan candidate = duration;
				current = data.TimeMin;
				if (current.HasValue ? SelectionResolverFunctionType.FreeComponent(candidate, current.GetValueOrDefault()) : false)
				{
					data.TimeMin = new TimeSpan?(duration);
				}
			}
			if (!data.TimeMax.HasValue)
			{
				data.TimeMax = new TimeSpan?(duration);
			}
			else
			{
				TimeSpan candidate = duration;
				current = data.TimeMax;
				if (current.HasValue ? DomainStreamFunctionType.FreeComponent(candidate, current.GetValueOrDefault()) : false)
				{
					data.TimeMax = new TimeSpan?(duration);
				}
			}
			if (StubSerializerFunctionType.FreeComponent(data.MaxProfit, deal.Profit))
			{
				data.MaxProfit = deal.Profit;
			}
			if (StubSerializerFunctionType.FreeComponent(data.MaxProfitPercent, percent))
			{
				data.MaxProfitPercent = percent;
			}
			if (PageEventArgsFunctionType.FreeComponent(data.MinProfit, deal.Profit))
			{
				data.MinProfit = deal.Profit;
			}
			if (PageEventArgsFunctionType.FreeComponent(data.MinProfitPercent, percent))
			{
				data.MinProfitPercent = percent;
			}
		}
		private static IHistogramBin FindBin(double hours, double step, List<IHistogramBin> bins)
		{
			// The duration is rounded down to a whole multiple of step to get the bin's left edge.
			// Example: 0.5 h with step 0.2 gives 0.4. A remainder short of a whole step only by
			// rounding (0.6 h % 0.2 gives 0.19999999999999996) means the duration is on an edge.
			double remainder = hours % step;
			// The tolerance is relative to step. Step 0.2 allows 2e-10, and 0.2 minus
			// 0.19999999999999996 is about 4e-17, so the remainder is cleared and 0.6 stays 0.6.
			if (step - remainder < step * 1e-9)
			{
				remainder = 0;
			}
			double argument = hours - remainder;
			IHistogramBin bin = DealHistogram.FindBinByArgument(argument, bins);
			if (bin == null)
			{
				if (argumentSelector == null)
				{
					argumentSelector = ((IHistogramBin c) => c.Argument);
				}
				double maxArgument = bins.Max(argumentSelector);
				// Durations past the last bin fall into the last bin. A floating-point argument
				// that matches no bin but is not past the end takes the nearest bin edge.
				if (argument > maxArgument)
				{
					bin = DealHistogram.FindBinByArgument(maxArgument, bins);
				}
				else
				{
					// The caller never passes negative hours, and argument is not past the last
					// edge, so the rounded index stays within 0 to 99.
					bin = bins[(int)System.Math.Round(argument / step)];
				}
			}
			return bin;
		}
		/// <summary>
		/// The tolerance is double.Epsilon, the smallest positive double, so this is in effect
		/// exact equality. Nearly equal arguments miss here, and FindBin falls back to its rounded
		/// index.
		/// </summary>
		private static IHistogramBin FindBinByArgument(double argument, IEnumerable<IHistogramBin> bins)
		{
			return bins.FirstOrDefault((IHistogramBin bin) => System.Math.Abs(bin.Argument - argument) < double.Epsilon);
		}
		private static TimeSpan GetDuration<TDeal>(TDeal deal) where TDeal : BitmapConverterFunctionType
		{
			return StreamEventArgsFunctionType.FreeComponent(deal.DateClosed, deal.DateCreated);
		}
	}
}
