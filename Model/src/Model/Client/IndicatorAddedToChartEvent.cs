using System;

namespace Model.Client
{
    /// <summary>
    /// An indicator was added to a chart.
    /// </summary>
    public sealed class IndicatorAddedToChartEvent : DomainEvent
    {
        public IndicatorAddedToChartEvent(Guid indicatorId, Guid chartId)
        {
            IndicatorId = indicatorId;
            ChartId = chartId;
        }

        public Guid IndicatorId { get; private set; }

        public Guid ChartId { get; private set; }
    }
}
