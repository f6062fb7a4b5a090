/*
 * Keeps an observable list of log entry view models in step with the system log. When MEF supplies
 * ISystemLog through the imported setter, the list is rebuilt from every current entry. After
 * that, the single-entry and multi-entry log events from the domain event manager append to it.
 * Subclasses can supply a different event manager or log through the virtual Local properties.
 * Disposal disposes each entry and empties the list.
 */
using System.Linq;
using GarsaVik.Client.ViewModel.Common;
using GarsaVik.Model.Client.Trade;
using Model;
using Model.Client;
using Model.Programming;
using Application = System.Windows.Application;

namespace GarsaVik.Client.ViewModel.Log
{
    public abstract class BaseLogsViewModel : ViewModelBase, ILogsViewModel
    {
        private readonly ExObservableCollection<LogEntryViewModel> _logs =
            new ExObservableCollection<LogEntryViewModel>();

        private byte[] _layout;
        /// <summary>
        /// The setter runs when composition assigns the import, so the rebuild happens then. It
        /// reads SystemLogLocal, so a subclass override is what gets read.
        /// </summary>
        [System.ComponentModel.Composition.Import]
        private ISystemLog SystemLog
        {
            get { return _systemLog; }
            set
            {
                _systemLog = value;
                ReinitSystemLog();
            }
        }

        private ISystemLog _systemLog;

        protected BaseLogsViewModel()
        {
        }

        public byte[] Layout
        {
            get { return _layout; }
            set
            {
                _layout = value;
                OnPropertyChanged("Layout");
            }
        }

        public ExObservableCollection<LogEntryViewModel> Logs
        {
            get { return _logs; }
        }

        protected virtual IEventManager DomainEventManagerLocal => DomainEventManager;

        protected virtual ISystemLog SystemLogLocal => SystemLog;

        protected override void SubscribeToEvents()
        {
            // With no event manager, nothing is wired, not even base.SubscribeToEvents;
            // UnsubscribeFromEvents mirrors this, calling ResolveAddin for the handlers passed to
            // ShowPane here.
            if(this.DomainEventManagerLocal != null)
            {
                DomainEventManagerLocal.ShowPane<SystemLogAddedEvent>(OnSystemLogAdded);
                DomainEventManagerLocal.ShowPane<SystemLogsAddedEvent>(OnSystemLogsAdded);
                base.SubscribeToEvents();
            }        
        }

        protected override void UnsubscribeFromEvents()
        {
            if(this.DomainEventManagerLocal != null)
            {
                DomainEventManagerLocal.ResolveAddin<SystemLogAddedEvent>(OnSystemLogAdded);
                DomainEventManagerLocal.ResolveAddin<SystemLogsAddedEvent>(OnSystemLogsAdded);
                base.UnsubscribeFromEvents();
            }
        }

        void OnSystemLogAdded(SystemLogAddedEvent e)
        {
            Logs.Add(new LogEntryViewModel(e.Entry));
        }

        void OnSystemLogsAdded(SystemLogsAddedEvent e)
        {
            var entries = e.Entries.Select(l => new LogEntryViewModel(l));
            Logs.AddRange(entries);
        }

        protected void ReinitSystemLog()
        {
            if (SystemLogLocal != null)
            {
                // The array is sized from the current count and filled in log order before being
                // handed to Logs.Reset in one call.
                var entries = new LogEntryViewModel[SystemLogLocal.Entries.Count];
                for (int i = 0; i < SystemLogLocal.Entries.Count; i++)
                {
                    entries[i] = new LogEntryViewModel(SystemLogLocal.Entries[i]);
                }
                Logs.Reset(entries);
            }
        }

        protected override void OnDispose()
        {
            DisposeLogs();
            base.OnDispose();
        }

        /// <summary>
        /// Entries are disposed before the list is cleared, so each entry is disposed once; it is
        /// protected so subclasses can empty the log on their own.
        /// </summary>
        protected void DisposeLogs()
        {
            foreach (var l in _logs)
            {
                l.Dispose();
            }
            _logs.Clear();
        }
    }
}
