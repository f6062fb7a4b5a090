using GarsaVik.Model.Client.Log;

namespace Model.Client
{
    /// <summary>
    /// An entry was written to the system log.
    /// </summary>
    public sealed class SystemLogAddedEvent : DomainEvent
    {
        public SystemLogAddedEvent(LogEntryModel entry)
        {
            Entry = entry;
        }

        public LogEntryModel Entry { get; private set; }
    }
}
