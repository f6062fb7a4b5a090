using System.Collections.Generic;
using GarsaVik.Model.Programming.Indicators;

namespace Model.Client
{
    /// <summary>
    /// Indicators were added to a chart.
    /// </summary>
    public sealed class DatabaseInfoFunctionType : DomainEvent
    {
        public DatabaseInfoFunctionType(IEnumerable<Indicator> indicators)
        {
            Indicators = indicators;
        }

        public IEnumerable<Indicator> Indicators { get; private set; }
    }
}
