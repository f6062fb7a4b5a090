using System;

namespace Model.Client
{
    /// <summary>
    /// An indicator was removed from a chart.
    /// </summary>
    public sealed class IndicatorRemovedFromChartEvent : DomainEvent
    {
        public IndicatorRemovedFromChartEvent(Guid indicatorId, Guid chartId)
        {
            IndicatorId = indicatorId;
            ChartId = chartId;
        }

        public Guid IndicatorId { get; private set; }

        public Guid ChartId { get; private set; }
    }
}
