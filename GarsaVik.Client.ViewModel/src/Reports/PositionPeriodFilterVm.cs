/*
 * Keeps the report period choice and the From/To range it implies. Whenever the selection is
 * assigned, even to its current value, it asks the history position processor to load positions
 * for that range. The period list starts as every DatePeriod except Custom. Custom is added while
 * it is selected, and IPamm4Weeks is kept and selected only when IsIPammAccount is true. Added
 * instruments and the new-day signal re-assign the current period, and login may select
 * IPamm4Weeks, all through the SelectedDatePeriod setter, which is where the range is recomputed.
 * End dates come from the server's last tick time or, failing that, from the newest ask time among
 * added instruments.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GarsaVik.Client.ViewModel.Reports.HistoryPositionsReport;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Model;
using GarsaVik.Model.Client;
using System.ComponentModel;

namespace GarsaVik.Client.ViewModel.Reports
{
    public class PositionPeriodFilterVm : ViewModelBase, IPositionPeriodFilterVm, System.ComponentModel.INotifyPropertyChanged, System.IDisposable
    {
        /// <summary>
        /// Choices offered to the view; Custom is added to it when Custom is selected.
        /// </summary>
        private readonly ObservableCollection<DatePeriod> _periods = new ObservableCollection<DatePeriod>();
        private DatePeriod _selectedDatePeriod = DatePeriod.Year;
        private DateTime _from;
        private DateTime _to;
        /// <summary>
        /// Newest ask time in the last non-empty batch of added instruments, used when the server
        /// has not reported a tick time.
        /// </summary>
        private DateTime _instrumentMaxLastTickTime;

        private readonly IClientHistoryPositionProcessor _clientHistoryPositionProcessor;
        private readonly IClientTradeProcessor _clientTradeProcessor;
        private readonly IServerTime _serverTime;

        public PositionPeriodFilterVm(IDomainEventManager domainEventManager, 
                                     IServerTime serverTime,
                                     IClientHistoryPositionProcessor clientHistoryPositionProcessor,
                                     IClientTradeProcessor clientTradeProcessor)
            : base(domainEventManager)
        {
            _serverTime = serverTime;
            _serverTime.NewDay += OnNewDay;
            _clientHistoryPositionProcessor = clientHistoryPositionProcessor;
            _clientTradeProcessor = clientTradeProcessor;

            // Builds the list from every enum member except Custom; HandleIPamm4Weeks below then
            // keeps or removes IPamm4Weeks.
            var values = Enum.GetValues(typeof (DatePeriod)).Cast<DatePeriod>();
            var periods = values.Where(p => p != DatePeriod.Custom);

            foreach (var period in periods)
            {
                _periods.Add(period);
            }

            DomainEventManager.Subscribe<AccountLoggedOutEvent>(OnAccountLoggedOut);
            DomainEventManager.Subscribe<AccountLoggedInEvent>(OnAccountLoggedIn);
            DomainEventManager.Subscribe<InstrumentsAddedEvent>(OnInstrumentsAddedEvent);
            // May select IPamm4Weeks at once, which already triggers a history load during
            // construction.
            HandleIPamm4Weeks();
        }

        public ObservableCollection<DatePeriod> DatePeriodArray
        {
            get
            {
                return _periods;
            }
        }

        public DatePeriod SelectedDatePeriod
        {
            get
            {
                return _selectedDatePeriod;
            }

            set
            {
                // Leaving Custom drops it from the list again. If Custom is selected but no longer
                // listed, the assignment is ignored and nothing reloads.
                if (_selectedDatePeriod == DatePeriod.Custom)
                {
                    if (_periods.Contains(DatePeriod.Custom))
                    {
                        _periods.Remove(DatePeriod.Custom);
                    }
                    else
                    {
                        return;
                    }
                }
                _selectedDatePeriod = value;

                // Choosing Custom takes the range from CustomFrom and CustomTo, so those must be
                // set before assigning Custom.
                if (_selectedDatePeriod == DatePeriod.Custom)
                {
                    _periods.Add(DatePeriod.Custom);
                    From = CustomFrom;
                    To = CustomTo;
                }
                else
                {
                    From = ConvertDatePeriodToDateTime(_selectedDatePeriod);
                    // Ends on the last tick's day at 23:59:59; a tick at 14:05 gives an end of
                    // 23:59:59 on that same day.
                    To = GetLastTickTime().Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                }

                // Runs on every assignment, including re-assigning the current value, which is how
                // other handlers force a recompute and reload; the flag marks IPamm4Weeks loads.
                _clientHistoryPositionProcessor.LoadHistoryPositions(From, To, SelectedDatePeriod == DatePeriod.IPamm4Weeks);
                OnPropertyChanged("SelectedDatePeriod");
            }
        }

        //Period "to" date field is readonly exept CustomPeriod datepicker settings
        public DateTime To
        {
            get
            {
                if (_selectedDatePeriod != DatePeriod.Custom)
                {
                    // Re-derives the end when the stored end falls on a different day of the month
                    // than the last tick, so a stale end moves forward without a new selection.
                    if (_to.Day != GetLastTickTime().Date.Day && !(this is ITestingReportsToolBarVm))
                    // check property vm type using ctreq for Strategy Tester reports
                    {
                        _to = GetLastTickTime().Date.AddHours(23).AddMinutes(59).AddSeconds(59);
                    }
                }
                
                return _to;
            }

            protected set
            {
                _to = value;
                OnPropertyChanged("To");
            }
        }

        public DateTime From
        {
            get
            {
                return _from;
            }

            protected set
            {
                _from = value;
                OnPropertyChanged("From");
            }
        }

        protected IClientTradeProcessor ClientTradeProcessor
        {
            get
            {
                return _clientTradeProcessor;
            }
        }

        protected IClientHistoryPositionProcessor ClientHistoryPositionProcessor
        {
            get
            {
                return _clientHistoryPositionProcessor;
            }
        }

        protected IServerTime ServerTime
        {
            get
            {
                return _serverTime;
            }
        }

        protected DateTime CustomFrom { get; set; }

        protected DateTime CustomTo { get; set; }

        private void OnInstrumentsAddedEvent(InstrumentsAddedEvent obj)
        {
            // An empty batch keeps the previous fallback time.
            if (obj.Instrumments.Length > 0)
            {
                _instrumentMaxLastTickTime = obj.Instrumments.Max(i => i.Ask.Time);
            }
            // Re-assigning the same period recomputes From and To with the new tick time and
            // reloads positions.
            SelectedDatePeriod = SelectedDatePeriod;
        }

        private void OnAccountLoggedIn(AccountLoggedInEvent obj)
        {
            HandleIPamm4Weeks();
        }

        private void OnAccountLoggedOut(AccountLoggedOutEvent obj)
        {
            // Resets the field directly, so no notification or reload happens until the next
            // assignment.
            _selectedDatePeriod = DatePeriod.Year;
        }

        private void OnNewDay(object sender, EventArgs e)
        {
            // Исключение из правила - если выбран кастомный период, то временные рамки ставятся выбранные
            // в календаре. И в этом случае если наступил новый день то не нужно обновлять периоды.
            if (SelectedDatePeriod == DatePeriod.Custom)
            {
                return;
            }
            // Moves the range onto the new day and reloads.
            SelectedDatePeriod = SelectedDatePeriod;
        }

        /// <summary>
        /// Runs at construction and on every login, so the period list follows the current account.
        /// </summary>
        private void HandleIPamm4Weeks()
        {
            if (_periods.Contains(DatePeriod.Custom))
            {
                _periods.Remove(DatePeriod.Custom);
            }

            if (!ClientTradeProcessor.IsIPammAccount)
            {
                if (_periods.Contains(DatePeriod.IPamm4Weeks))
                {
                    _periods.Remove(DatePeriod.IPamm4Weeks);
                }
            }
            else
            {
                if (!_periods.Contains(DatePeriod.IPamm4Weeks))
                {
                    _periods.Add(DatePeriod.IPamm4Weeks);
                }
                // Selecting it also reloads positions for that period.
                SelectedDatePeriod = DatePeriod.IPamm4Weeks;
            }
        }

        private DateTime GetLastTickTime()
        {
            // Falls back to the instruments' newest ask when the server time is still
            // DateTime.MinValue; both can be MinValue before any data arrives.
            return (_serverTime.LastTickTime != DateTime.MinValue) ? 
                           _serverTime.LastTickTime : _instrumentMaxLastTickTime;                           
        }

        private DateTime ConvertDatePeriodToDateTime(DatePeriod datePeriod)
        {
            var firstPosition = ClientHistoryPositionProcessor.FirstMoneyTransferDateTime;
            // Without any tick time, every period starts at the first money transfer.
            if (GetLastTickTime() == DateTime.MinValue)
            {
                return firstPosition;
            }

            DateTime periodStart;
            switch (datePeriod)
            {
                case DatePeriod.Day:
                    periodStart = GetLastTickTime().Date;
                    break;
                case DatePeriod.Week:
                    periodStart = GetLastTickTime().Date.AddDays(-7);
                    break;
                case DatePeriod.Month:
                    periodStart = GetLastTickTime().Date.AddMonths(-1);
                    break;
                case DatePeriod.Year:
                    periodStart = GetLastTickTime().Date.AddYears(-1);
                    break;
                case DatePeriod.All:
                    periodStart = firstPosition;
                    break;
                case DatePeriod.IPamm4Weeks:
                    periodStart = DatePeriodExt.GetIpamm4WeeksDateStart(DatePeriod.IPamm4Weeks);
                    break;
                default:
                    periodStart = GetLastTickTime().Date.AddDays(-7);
                    break;
            }

            // The start is never earlier than the first money transfer: for a Year period where
            // the first transfer came three months before the last tick, the start is that
            // transfer.
            return (firstPosition > periodStart) ? firstPosition : periodStart;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            // Mirrors the constructor's subscriptions. Detaching NewDay stops the server time
            // object from keeping this instance alive and calling it after disposal.
            DomainEventManager.Unsubscribe<AccountLoggedOutEvent>(OnAccountLoggedOut);
            DomainEventManager.Unsubscribe<AccountLoggedInEvent>(OnAccountLoggedIn);
            DomainEventManager.Unsubscribe<InstrumentsAddedEvent>(OnInstrumentsAddedEvent);
            _serverTime.NewDay -= OnNewDay;
        }
    }
}
