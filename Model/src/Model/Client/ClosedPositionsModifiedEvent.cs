using System.Collections.Generic;

namespace Model.Client
{
    /// <summary>
    /// Closed positions of the history were loaded or modified; IsLoaded tells that the request is complete.
    /// </summary>
    public sealed class ClosedPositionsModifiedEvent : DomainEvent
    {
        public ClosedPositionsModifiedEvent(IEnumerable<HistoryPositionRecord> positions, bool isLoaded)
        {
            Positions = positions;
            IsLoaded = isLoaded;
        }

        public IEnumerable<HistoryPositionRecord> Positions { get; private set; }

        public bool IsLoaded { get; private set; }
    }
}
