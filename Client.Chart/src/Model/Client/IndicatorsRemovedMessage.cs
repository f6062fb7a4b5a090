using System.Collections.Generic;
using GarsaVik.Model.Programming.Indicators;

namespace Model.Client
{
    /// <summary>
    /// Indicators were removed from a chart.
    /// </summary>
    public sealed class IndicatorsRemovedMessage : DomainEvent
    {
        public IndicatorsRemovedMessage(IEnumerable<Indicator> indicators)
        {
            Indicators = indicators;
        }

        public IEnumerable<Indicator> Indicators { get; private set; }
    }
}
