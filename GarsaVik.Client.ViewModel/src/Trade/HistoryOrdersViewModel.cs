/*
 * Keeps the current account's grid of closed positions and money transfers in step with domain
 * events. The constructor subscribes to login and logout. A login for the current account turns on
 * the loading flag and subscribes, keyed by account id, to closed-position, money-transfer and
 * history-loaded events; Init does the same once history is loaded. Each batch is turned into view
 * models by the trade factory, filtered by period and by duplicates, and added to
 * HistoryWatchResults. ModifyHistoryWatchResult then refreshes the loading indicator. OnDispose
 * removes the subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Linq;
using GarsaVik.Client.ViewModel.Common;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Client.ViewModel.Workspace;
using Model;
using Model.Client;
using GarsaVik.Model.Client.Trade.Events;
using NLog;

namespace GarsaVik.Client.ViewModel.Trade
{
    public class HistoryOrdersViewModel : BaseHistoryOrdersVm, IGridSortableViewModel
    {
        /// <summary>
        /// Per-instrument limit on ClosedPositionViewModel rows, kept only while the IPamm
        /// four-week period is selected.
        /// </summary>
        private const int IPammMaxPos = 100;
        protected readonly IClientTradeProcessor ClientTradeProcessor;
        protected readonly IClientHistoryPositionProcessor ClientHistoryPositionProcessor;
        private bool _historyIsLoading;

        public bool HistoryIsLoading
        {
            get
            {
                return _historyIsLoading;
            }
            private set
            {
                // Notifies only on an actual change, so the repeated sets made on every event
                // don't re-notify bindings.
                if (_historyIsLoading == value) return;
                _historyIsLoading = value;
                OnPropertyChanged("HistoryIsLoading");
            }
        }

        private static readonly NLog.Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// MEF fills this through the IHistoryOrdersSettings contract, so the export must be
        /// registered under that type, even though the property is typed as IGridSortableSettings.
        /// </summary>
        [Import(typeof(global::Client.Contracts.IHistoryOrdersSettings))]
        public global::Client.Contracts.IGridSortableSettings Settings { get; private set; }
        /// <summary>
        /// CheckPosition sets this to false whenever a position falls outside the filter, and
        /// AddClosedPositionToRange resets it from IsFullHistoryDisplay before each batch.
        /// </summary>
        public bool IsFullHistoryDisplayed { get; protected set; }

        public HistoryOrdersViewModel(IClientTradeProcessor clientTradeProcessor, IFactoryHistoryTradeVm factoryHistoryTradeVm, IClientHistoryPositionProcessor clientHistoryPositionProcessor, IPositionPeriodFilterVm positionPeriodFilter, IEventManager domainEventManager, TradeVm tradeVm)
            : base(factoryHistoryTradeVm)
        {
            ClientTradeProcessor = clientTradeProcessor;
            ClientHistoryPositionProcessor = clientHistoryPositionProcessor;
            TradeViewModel = tradeVm;
            // The subscription keeps this view model reachable from TradeVm until OnDispose
            // removes it.
            TradeViewModel.ActivePositions.CollectionChanged += OnActivePositionsCollectionChanged;
            PositionPeriodFilter = positionPeriodFilter;
            DomainEventManager = domainEventManager;
            // Only login and logout are subscribed here; the per-account history handlers wait
            // until an account is known.
            RegisterEvents();
        }
        //Регистрация обработчиков событий
        private void RegisterEvents()
        {
            // ShowPane is paired with ResolveAddin for the same handlers in UnRegisterEvents.
            DomainEventManager.ShowPane<AccountLoggedInEvent>(OnAccountLoggedIn);
            DomainEventManager.ShowPane<AccountLoggedOutEvent>(OnAccountLoggedOut);
        }
        private void OnUpdatePositionsLoadedEventHandler(HistoryPositionsLoadedEvent e)
        {
            // A history-loaded notification rebuilds the whole grid instead of appending to it.
            ResetHistoryVmCollection();
        }
        private void RegisterModifingEvents()
        {
            // Subscriptions are keyed by the current account id; with no current account, nothing
            // is subscribed.
            if (!DomainEntity.AreEqual(ClientTradeProcessor.Current, null))
            {
                DomainEventManager.ShowPane<ClosedPositionsModifiedEvent>(ClientTradeProcessor.Current.Id, OnClosedPositionModified);
                DomainEventManager.ShowPane<MoneyTransferLogsModifiedEvent>(ClientTradeProcessor.Current.Id, OnMoneyTransferLogsModified);
                DomainEventManager.ShowPane<HistoryPositionsLoadedEvent>(ClientTradeProcessor.Current.Id, OnUpdatePositionsLoadedEventHandler);
            }
        }
        //удаление обработчиков событий изменения истории позиций
        private void UnRegisterModifingEvents()
        {
            // Handlers are removed by delegate only, without the account id that was used to
            // subscribe them.
            DomainEventManager.ResolveAddin<ClosedPositionsModifiedEvent>(OnClosedPositionModified);
            DomainEventManager.ResolveAddin<MoneyTransferLogsModifiedEvent>(OnMoneyTransferLogsModified);
            DomainEventManager.ResolveAddin<HistoryPositionsLoadedEvent>(OnUpdatePositionsLoadedEventHandler);
        }
        private void UnRegisterEvents()
        {
            DomainEventManager.ResolveAddin<AccountLoggedInEvent>(OnAccountLoggedIn);
            DomainEventManager.ResolveAddin<AccountLoggedOutEvent>(OnAccountLoggedOut);
            UnRegisterModifingEvents();
        }

        private void OnAccountLoggedIn(AccountLoggedInEvent e)
        {
           
            // при входе/выходе сбрасываем историю ордеров
            ClearHistoryPositions();
            // только для активного аккаунта
            if (DomainEntity.AreNotEqual(e.Account, ClientTradeProcessor.Current))
                return;
            // Loading stays on until ModifyHistoryWatchResult finds IsHistoryLoaded true.
            this.HistoryIsLoading = true;
            RegisterModifingEvents();
        }

        private void OnAccountLoggedOut(AccountLoggedOutEvent obj)
        {
            // Only the per-account handlers are dropped; login and logout stay subscribed so that
            // the next login registers again.
            UnRegisterModifingEvents();
        }

        private void OnClosedPositionModified(ClosedPositionsModifiedEvent e) 
        {
            // added is also true whenever the IPamm four-week period is selected, because that
            // branch of AddClosedPositionToRange returns true regardless.
            bool added = AddClosedPositionToRange(e.Positions);
            // если запрос полностью завершен, то сбрасываем индикатор прогресса
            if (e.IsLoaded)
            {
                // A finished batch refreshes the indicator only when the processor reports the
                // whole history loaded; an unfinished batch refreshes it only when rows were
                // added.
                if (ClientHistoryPositionProcessor.IsHistoryLoaded)
                    ModifyHistoryWatchResult (HistoryWatchResultsChangedAction.HistoryOrderReady);
            }
            else if (added)
                ModifyHistoryWatchResult(HistoryWatchResultsChangedAction.HistoryOrderAdded);
        }
        private void OnMoneyTransferLogsModified(MoneyTransferLogsModifiedEvent e)
        {
            AddMoneyTransferLogToRange(e.MoneyTransferLogs);
            // Transfers refresh the indicator only once history is loaded, and IsLoaded chooses
            // between the ready and added actions.
            if (ClientHistoryPositionProcessor.IsHistoryLoaded)
                ModifyHistoryWatchResult(e.IsLoaded ? HistoryWatchResultsChangedAction.HistoryOrderReady : HistoryWatchResultsChangedAction.HistoryOrderAdded);
        }

        private void OnActivePositionsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only additions are examined; removals, moves and resets are ignored.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in e.NewItems)
                {
                    var position = item as ActivePositionViewModel;
                    // Skips items that are not ActivePositionViewModel, or whose model
                    // DomainEntity.AreNotEqual does not report as differing from null.
                    if (position == null || !DomainEntity.AreNotEqual(position.Model, null)) continue;
                    // This is return, not continue: a true DisposeActivator result stops
                    // processing of every remaining new item in this change.
                    if (position.Model.DisposeActivator()) return;
                    var vector = position.Model.GetClosedParts();
                    // Fetches the history records for the position's closed parts. Each record
                    // that passes CheckPartialClosed with the quote editor sends its own
                    // HistoryPositionsLoadedEvent for the current account, so several matches send
                    // several events.
                    var result = ClientHistoryPositionProcessor.GetPartRecords(
                        vector.ToList(),
                        position.Model);
                    foreach (var resultPos in result)
                    {
                        var test = CheckPartialClosed(resultPos, ClientTradeProcessor.QuoteEditor);
                        if (test)
                        {
                            var processor = new HistoryPositionsLoadedEvent(ClientHistoryPositionProcessor.IsHistoryLoaded, HistoryWatchResultsChangedAction.HistoryOrderAdded);
                            DomainEventManager.SearchStream<HistoryPositionsLoadedEvent>(ClientTradeProcessor.Current.Id, processor);
                        }
                    }
                }
            }
        }

        private IEnumerable<BaseResultHistoryWatchVm> CreateClosedPositionViewModel(ICollection<HistoryPositionRecord> clientPositions)
        {
            // The id snapshot is taken once, so it holds only the rows present before this batch.
            var lastHistoryWatchResultsId = new List<Guid>(HistoryWatchResults.Select(hwr => hwr.ID));

            var result = new List<BaseResultHistoryWatchVm>(clientPositions.Count);
            foreach (var clientPos in clientPositions)
            {
                var vm = FactoryTradeVm.CreateClosedPositionViewModel(
                    clientPos.InstrumentId,
                    clientPos,
                    ClientTradeProcessor.QuoteEditor);
                
                // CheckPosition runs first, so an out-of-period position clears
                // IsFullHistoryDisplayed even when it is also a duplicate.
                if (CheckPosition(vm) && !lastHistoryWatchResultsId.Contains(vm.ID))
                    result.Add(vm);
            }

            return result;
        }
        /// <summary>
        /// The base view treats every batch as fully displayed; subclasses can narrow this.
        /// </summary>
        protected virtual bool IsFullHistoryDisplay()
        {
            return true;
        }

        private bool AddClosedPositionToRange(IEnumerable<HistoryPositionRecord> historyPos)
        {
            // Materializes the sequence once, so it can be both iterated by
            // CreateClosedPositionViewModel and counted for logging.
            var parsedPos = historyPos as IList<HistoryPositionRecord> ?? historyPos.ToList();
            if (!ClientTradeProcessor.HasCurrentAccount) return false;
            // Reset from the subclass's rule before CheckPosition may clear it again during this
            // batch.
            IsFullHistoryDisplayed = IsFullHistoryDisplay();
            var closedPositionViewModel = CreateClosedPositionViewModel(parsedPos).ToList();
            // Several rows go in with AddRange and a single row with Add; with none, the
            // collection is left untouched.
            if (closedPositionViewModel.Count() > 1)
                HistoryWatchResults.AddRange(closedPositionViewModel);
            else if (closedPositionViewModel.Count() == 1)
                HistoryWatchResults.Add(closedPositionViewModel[0]);

            // In the IPamm four-week period, each instrument keeps its rows in descending Number
            // until its 101st ClosedPositionViewModel. Other row types before that point are kept
            // without being counted. For example, with 100 closed rows and transfers interleaved,
            // everything up to the 101st closed row survives, and everything from it on is
            // dropped.
            if (PositionPeriodFilter.SelectedDatePeriod == DatePeriod.IPamm4Weeks)
            {
                var res = new List<BaseResultHistoryWatchVm>();
                var grp = HistoryWatchResults.GroupBy(h => h.InstrumentId);
                foreach (var item in grp)
                {
                    int countNormal = 0;
                    res.AddRange(item.OrderByDescending(o => o.Number)
                        .TakeWhile(p =>
                        {
                            if (p is ClosedPositionViewModel) countNormal++;
                            return countNormal <= IPammMaxPos;
                        }));
                }
                // The collection is rebuilt group by group, so rows end up ordered by instrument
                // and then by descending Number, not in their earlier order.
                HistoryWatchResults.Clear();
                HistoryWatchResults.AddRange(res);
                Logger.Info("IPamm4Weeks AddClosedPosition: HistoryWatchResults = {0}", HistoryWatchResults.Count);
                // Returns true in this period whether or not the batch added anything.
                return true;
            }

            Logger.Info("AddClosedPositionToRange: historyPos {0}, parsedPos = {1}, HistoryWatchResults = {2}", parsedPos, parsedPos.Count, HistoryWatchResults.Count);
            // Outside the IPamm period, the result reports whether this batch added at least one
            // row.
            return closedPositionViewModel.Count > 0;
        }

        private void AddMoneyTransferLogToRange(IEnumerable<MoneyTransferLog> logs)
        {
            if (!ClientTradeProcessor.HasCurrentAccount) return;
            // The range is half-open: a log at exactly To is excluded, matching CheckPosition.
            var from = PositionPeriodFilter.From;
            var to = PositionPeriodFilter.To;
            var logList = logs.Where(log => (log.Time >= from) && (log.Time < to)).ToList();
            foreach (var log in logList)
            {
                var moneyVm = FactoryTradeVm.CreateClosedPositionViewModelFromTransactionLog(log);
                if (moneyVm != null)
                {
                    // Rows are matched by Number, so a log whose Number is already in the grid is
                    // logged as an error and skipped.
                    if (HistoryWatchResults.FirstOrDefault(m => m.Number == moneyVm.Number) != null)
                    {
                        Logger.Error("Dublicat MoneyTransferLog " + moneyVm.Number);
                    }
                    else
                    {
                        HistoryWatchResults.Add(moneyVm);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps HistoryIsLoading as the inverse of IsHistoryLoaded.
        /// </summary>
        protected void UpdateHistoryIsLoading()
        {
         if (ClientHistoryPositionProcessor.IsHistoryLoaded)
            {
                HistoryIsLoading = false;
                return;
            }
            HistoryIsLoading = true;
        }

        /// <summary>
        /// Uses the same half-open [From, To) range as the money transfers, and any miss marks the
        /// history as not fully displayed.
        /// </summary>
        protected override bool CheckPosition(BaseResultHistoryWatchVm position)
        {
            // проверяем наличие позиции в выбранном периоде
            if (position.DateClosed >= PositionPeriodFilter.From
                && position.DateClosed < PositionPeriodFilter.To)
                return true;

            // обнаружена позиция не в выбранном периоде
            IsFullHistoryDisplayed = false;
            return false;
        }

        // метод для корректной реализации индикатора прогресса
        // не придумал ничего лучше, чем выносить это на отдельный метод
        // не удачно реализовывать данную функциональность не хотелось
        protected virtual void ModifyHistoryWatchResult(HistoryWatchResultsChangedAction action)
        {
            if (!ClientTradeProcessor.HasCurrentAccount) return;
            // Only the loading indicator is updated here; overrides call this first and then do
            // their own work.
            UpdateHistoryIsLoading();
        }

        protected override void OnDispose()
        {
            // Domain events are unsubscribed before the base cleanup, and then the handler is
            // detached from TradeVm's active positions.
            UnRegisterEvents();
            base.OnDispose();
            if (TradeViewModel != null)
                TradeViewModel.ActivePositions.CollectionChanged -= OnActivePositionsCollectionChanged;
        }

        internal void ResetHistoryVmCollection()
        {
           
            // The grid is cleared first, so with no current account it is left empty.
            ClearHistoryPositions();
            if (DomainEntity.AreEqual(ClientTradeProcessor.Current, null))
                return;
            var hasHistory = ClientHistoryPositionProcessor.FilteredPositions.Any();
            // Closed positions come from the processor's filtered set, while transfers come from
            // the full log list, which AddMoneyTransferLogToRange filters by period.
            AddClosedPositionToRange(ClientHistoryPositionProcessor.FilteredPositions);
            AddMoneyTransferLogToRange(ClientHistoryPositionProcessor.MoneyTransferLogs);

        }
        public override void Init()
        {
            // Before history is loaded, Init does nothing, and OnAccountLoggedIn does the
            // subscribing instead.
            if (!ClientHistoryPositionProcessor.IsHistoryLoaded) return;
            ResetHistoryVmCollection();
            RegisterModifingEvents();
        }
        
    }
}
