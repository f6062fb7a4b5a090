using System.Collections.Generic;
using GarsaVik.Model.Programming.Indicators;

namespace Model.Client
{
    /// <summary>
    /// Indicators were added to a chart.
    /// </summary>
    public sealed class IndicatorsAddedMessage : DomainEvent
    {
        public IndicatorsAddedMessage(IEnumerable<Indicator> indicators)
        {
            Indicators = indicators;
        }

        public IEnumerable<Indicator> Indicators { get; private set; }
    }
}
