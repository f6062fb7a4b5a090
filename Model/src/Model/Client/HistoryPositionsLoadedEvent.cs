using GarsaVik.Model.Client.Trade.Events;

namespace Model.Client
{
    /// <summary>
    /// The history positions of the trade account were loaded or changed; messageSet tells whether
    /// the history is still being requested, windowDisposed what changed.
    /// </summary>
    public sealed class HistoryPositionsLoadedEvent : DomainEvent
    {
        public HistoryPositionsLoadedEvent(bool messageSetValue, HistoryWatchResultsChangedAction windowDisposedValue)
        {
            messageSet = messageSetValue;
            windowDisposed = windowDisposedValue;
        }

        public readonly bool messageSet;

        public readonly HistoryWatchResultsChangedAction windowDisposed;
    }
}
