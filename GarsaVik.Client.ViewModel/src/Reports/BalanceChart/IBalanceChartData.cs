/*
 * Holds balance chart series. Points is read-only, so new points arrive through AddPoint, while
 * lots, equity area and result line are mutable lists.
 */
using GarsaVik.Client.GFX.Charts;
using System.Collections.Generic;

namespace GarsaVik.Client.ViewModel.Reports.BalanceChart
{
	public interface IBalanceChartData
    {
		IReadOnlyList<PointSeriesItem> Points { get; }
		IList<PointSeriesItem> Lots { get; }
		IList<RangeSeriesItem> EquityArea { get; }
		IList<PointSeriesItem> ResultLine { get; }

        void AddPoint(PointSeriesItem point);
    }
}
