using System.Collections.Generic;
using GarsaVik.Model.Programming.Chart;

namespace GarsaVik.Model.Client.Chart
{
    public interface IChartPointCollection : IReadOnlyList<ChartPoint>
    {
        new ChartPoint this[int index] { get; set; }

        void Set(IEnumerable<ChartPoint> points);
    }
}
