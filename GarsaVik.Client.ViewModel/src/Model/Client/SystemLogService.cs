using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GarsaVik.Model.Client.Log;

namespace Model.Client
{
    /// <summary>
    /// A system log of its own: each event becomes an entry with the event and its values, and the
    /// entry is announced on the event manager on the synchronization context the log was made on.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(ISystemLog))]
    public sealed class SystemLogService : ISystemLog
    {
        private readonly IEventManager _eventManager;
        private readonly List<LogEntryModel> _entries = new List<LogEntryModel>();

        public SystemLogService(IEventManager eventManager, SynchronizationContext context)
        {
            _eventManager = eventManager;
            Context = context;
        }

        public SynchronizationContext Context { get; }

        public IList<LogEntryModel> Entries
        {
            get
            {
                lock (_entries)
                    return _entries.ToList();
            }
        }

        public void WriteEvent(LogEvent logEvent, params object[] parameters)
        {
            var message = parameters == null || parameters.Length == 0
                ? logEvent.ToString()
                : logEvent + ": " + string.Join(", ", parameters);
            // An event's group is the one whose name its own name holds (V_304_C_ErrorOccurred:
            // Error, TradePermitted: Trade, StartTesting: Testing); any other is Info.
            var group = ((LogGroup[])System.Enum.GetValues(typeof(LogGroup))).FirstOrDefault(g => logEvent.ToString().Contains(g.ToString()));
            var entry = new LogEntryModel(logEvent, group, message, System.DateTime.Now);
            lock (_entries)
                _entries.Add(entry);
            if (_eventManager == null)
                return;
            if (Context == null)
                _eventManager.Publish(new SystemLogAddedEvent(entry));
            else
                Context.Post(state => _eventManager.Publish(new SystemLogAddedEvent(entry)), null);
        }
    }
}
