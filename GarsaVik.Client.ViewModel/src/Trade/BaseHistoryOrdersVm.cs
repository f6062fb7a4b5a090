/*
 * Abstract base for history lists. It holds the observable collection of history rows, the trading
 * terminal view model and the period filter. Each change to the collection recomputes the pip,
 * profit and overnight totals and re-announces the period flags. Derived classes add rows through
 * CheckPartialClosed, which skips IDs already present and asks the overridable CheckPosition, and
 * remove them through ClearHistoryPositions, which disposes each row.
 */
using System.Collections.Specialized;
using System.Linq;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Common;
using GarsaVik.Client.ViewModel.Reports;

namespace GarsaVik.Client.ViewModel.Trade
{
    /// <summary>
    /// Модель представления для списка ордеров в истории
    /// </summary>
    public abstract class BaseHistoryOrdersVm : ViewModelBase
    {
        /// <summary>
        /// FactoryTradeVm фабрика представлений
        /// </summary>
        protected IFactoryHistoryTradeVm FactoryTradeVm { get; set; }

        /// <param name="factory">фабрика представлений</param>
        protected BaseHistoryOrdersVm(IFactoryHistoryTradeVm factory)
        {
            FactoryTradeVm = factory;
            // Subscribing in the constructor means totals also cover rows added by derived
            // constructors.
            _historyWatchResults.CollectionChanged += HistoryWatchResultsOnCollectionChanged;
        }

        private TradeViewModelBase _tradeViewModel;

        /// <summary>
        /// Модель представления терминала торговли
        /// </summary>
        public TradeViewModelBase TradeViewModel
        {
            get { return _tradeViewModel; }
            protected set
            {
                // Notification is raised only when Equals reports a different value.
                if (!Equals(_tradeViewModel, value))
                {
                    _tradeViewModel = value;
                    OnPropertyChanged(nameof(TradeViewModel));
                }
            }
        }

        private readonly ExObservableCollection<BaseResultHistoryWatchVm> _historyWatchResults = new ExObservableCollection<BaseResultHistoryWatchVm>();
        /// <summary>
        /// Позиции в истории
        /// </summary>
        public ExObservableCollection<BaseResultHistoryWatchVm> HistoryWatchResults => _historyWatchResults;

        private IPositionPeriodFilterVm _positionPeriodFilter;
        /// <summary>
        /// Фильтр временного отрезка
        /// </summary>
        public IPositionPeriodFilterVm PositionPeriodFilter
        {
            get { return _positionPeriodFilter; }
            set
            {
                if (!Equals(_positionPeriodFilter, value))
                {
                    _positionPeriodFilter = value;
                    OnPropertyChanged(nameof(PositionPeriodFilter));
                }
            }
        }

        private string _totalBalanceString;
        /// <summary>
        /// Всего переводы в строку
        /// </summary>
        public string TotalBalanceString
        {
            get { return _totalBalanceString; }
            set { _totalBalanceString = value; OnPropertyChanged(nameof(TotalBalanceString)); }
        }

        private string _totalHistoryPips;
        /// <summary>
        /// Всего пунктов для позиций в истории
        /// </summary>
        public string TotalHistoryPips
        {
            get { return _totalHistoryPips; }
            set { _totalHistoryPips = value; OnPropertyChanged(nameof(TotalHistoryPips)); }
        }

        private decimal _totalHistoryProfit;
        /// <summary>
        /// Всего прибыль для позиций в истории
        /// </summary>
        public decimal TotalHistoryProfit
        {
            get { return _totalHistoryProfit; }
            set { _totalHistoryProfit = value; OnPropertyChanged(nameof(TotalHistoryProfit)); }
        }

        private string _totalHistoryOverNight;
        /// <summary>
        /// Всего своп для позиций в истории
        /// </summary>
        public string TotalHistoryOverNight
        {
            get { return _totalHistoryOverNight; }
            set { _totalHistoryOverNight = value; OnPropertyChanged(nameof(TotalHistoryOverNight)); }
        }

        /// <summary>
        /// The six SelectedPeriod flags suit radio-button binding. Setting one to false is ignored,
        /// so unchecking a button never changes the period, and every getter reads
        /// PositionPeriodFilter, which must be set first.
        /// </summary>
        public bool SelectedPeriodAllTime
        {
            get { return PositionPeriodFilter.SelectedDatePeriod == DatePeriod.All; }
            set { if (value) PositionPeriodFilter.SelectedDatePeriod = DatePeriod.All; }
        }
        
        public bool SelectedPeriodDay
        {
            get { return PositionPeriodFilter.SelectedDatePeriod == DatePeriod.Day; }
            set { if (value) PositionPeriodFilter.SelectedDatePeriod = DatePeriod.Day; }
        }

        public bool SelectedPeriodWeek
        {
            get { return PositionPeriodFilter.SelectedDatePeriod == DatePeriod.Week; }
            set { if (value) PositionPeriodFilter.SelectedDatePeriod = DatePeriod.Week; }
        }

        public bool SelectedPeriodMonth
        {
            get { return PositionPeriodFilter.SelectedDatePeriod == DatePeriod.Month; }
            set { if (value) PositionPeriodFilter.SelectedDatePeriod = DatePeriod.Month; }
        }

        public bool SelectedPeriodYear
        {
            get { return PositionPeriodFilter.SelectedDatePeriod == DatePeriod.Year; }
            set { if (value) PositionPeriodFilter.SelectedDatePeriod = DatePeriod.Year; }
        }

        public bool SelectedPeriodIPamm4Weeks
        {
            get { return PositionPeriodFilter.SelectedDatePeriod == DatePeriod.IPamm4Weeks; }
            set { if (value) PositionPeriodFilter.SelectedDatePeriod = DatePeriod.IPamm4Weeks; }
        }

        /// <param name="sender">Источник события</param>
        /// <param name="notifyCollectionChangedEventArgs">Данные об изменении</param>
        private void HistoryWatchResultsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Totals are recomputed over the whole list on every change. Pips like 12 and -5 give
            // "7", formatted with the n0 pattern (group separators, no decimals).
            TotalHistoryPips = string.Format("{0:n0}", _historyWatchResults.Sum(x => x.Pips));
            // Only ClosedPositionViewModel rows count toward profit; rows of other types are left
            // out.
            TotalHistoryProfit = _historyWatchResults.OfType<ClosedPositionViewModel>().Sum(x => x.Profit);
            TotalHistoryOverNight = string.Format("{0:f2}", _historyWatchResults.Sum(x => x.OverNight));
            
            // The flags are derived from the filter, which raises no notification on this object,
            // so they are re-announced after each list change, such as the refill that follows a
            // period switch.
            OnPropertyChanged(nameof(SelectedPeriodAllTime));
            OnPropertyChanged(nameof(SelectedPeriodDay));
            OnPropertyChanged(nameof(SelectedPeriodWeek));
            OnPropertyChanged(nameof(SelectedPeriodMonth));
            OnPropertyChanged(nameof(SelectedPeriodYear));
            OnPropertyChanged(nameof(SelectedPeriodIPamm4Weeks));
        }

        private readonly object _lockObj = new object();

        /// <summary>
        /// Очистить список позиций в истории
        /// </summary>
        protected void ClearHistoryPositions()
        {
            // The lock only serializes calls to this method; each row is disposed before the list
            // is emptied.
            lock (_lockObj)
            {
                foreach (var hwr in HistoryWatchResults)
                {
                    hwr.Dispose();
                }

                HistoryWatchResults.Clear();
            }
        }

        /// <summary>
        /// Произошла ли уже
        /// </summary>
        protected virtual bool CheckPosition(BaseResultHistoryWatchVm position)
        {
            // Default accepts every row; derived classes can override it to reject rows before
            // they are added.
            return true;
        }

        /// <summary>
        /// Была ли частично закрытая позиция уже закрыта
        /// </summary>
        protected bool CheckPartialClosed(global::Model.Client.HistoryPositionRecord position, bool isIpamm)
        {
            var parcializeResult = false;
            // A view model is built on every call, even if it is then discarded as a duplicate.
            var closesVm = FactoryTradeVm.CreateClosedPositionViewModel(position.InstrumentId, position, isIpamm);
            // Duplicates are found by a linear scan comparing IDs.
            var exists = HistoryWatchResults.FirstOrDefault(pos => pos.ID == closesVm.ID);
            if (exists == null && CheckPosition(closesVm))
            {
                HistoryWatchResults.Add(closesVm);
                parcializeResult = true;
            }
            return parcializeResult;
        }

        protected override void OnDispose()
        {
            // Unsubscribing first keeps the clear below from recomputing totals on a disposed
            // object.
            _historyWatchResults.CollectionChanged -= HistoryWatchResultsOnCollectionChanged;
            ClearHistoryPositions();
            base.OnDispose();
        }

        /// <summary>
        /// Initializer
        /// </summary>
        public virtual void Init()
        {
            
        }
    }
}
