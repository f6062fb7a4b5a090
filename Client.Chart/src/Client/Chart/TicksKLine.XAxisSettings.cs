/*
 * Builds an X-axis settings object for tick charts by storing the given chart info in both
 * inherited fields, @lock and childLog.
 */
using GarsaVik.Client.Chart.ViewModel.Scales;
using GarsaVik.Client.Chart.ViewModel.Series;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart.Series;
using GarsaVik.Model.Client;
using GarsaVik.Model.MarketData;
using Rectangle = System.Windows.Rect;
using Point = System.Windows.Point;

namespace Client.Chart
{
    /// <summary>
    /// 分笔K线X轴设置器.
    /// </summary>
    internal sealed class DirectoryDictionary : NodeAttribute
    {
        public DirectoryDictionary(DatabaseToken chartInfo)
        {
            @lock = chartInfo;
            childLog = chartInfo;
        }
    }
}
