using System.Collections.Generic;
using GarsaVik.Model.Client.Log;

namespace Model.Client
{
    /// <summary>
    /// Several entries were written to the system log at once.
    /// </summary>
    public sealed class SystemLogsAddedEvent : DomainEvent
    {
        public SystemLogsAddedEvent(IEnumerable<LogEntryModel> entries)
        {
            Entries = entries;
        }

        public IEnumerable<LogEntryModel> Entries { get; private set; }
    }
}
