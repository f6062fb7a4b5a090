/*
 * View models for the strategy tester's history and journal tabs. TestingHistoryOrdersVm turns
 * position-update events into closed-position rows. It numbers the parts of a partially closed
 * position, skips any (number, part) pair it has already produced, and copies every row added to
 * the visible list into HistoryWatchResultsCached. TestingHistoryViewModel follows the tester
 * context's selected environment and shows that environment's history through one
 * HistoryOrdersViewContext. When the period filter changes, it refills the visible list from that
 * cache, limited to a window that ends at the tester's DateTo. TestingLogsViewModel also follows
 * the selected environment, rebuilding its log subscriptions and system log when the environment
 * or its ProgramEnvironment changes, and both context-following classes detach from the old
 * environment in PropertyChanging.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Linq;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Log;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Trade.Common;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Client.Trade.Events;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Testing
{
    /// <summary>
    /// Модель представления списка ордеров в истории для тестера
    /// </summary>
    public sealed class TestingHistoryOrdersVm : BaseHistoryOrdersVm
    {
        /// <param name="factory">фабрика представлений</param>
        /// <param name="tradeVm">Модель представления терминала торговли</param>
        /// <param name="tradeProcessor">Процессор данных для терминала торговли</param>
        /// <param name="eventManager">Подсистема взаимодействия</param>
        /// <param name="startDate">дата первой записи истории</param>
        /// <param name="positionPeriodFilter">Фильтр временного отрезка</param>
        /// <param name="instrumentsProcessor">Процессор данных для инструментов</param>
        public TestingHistoryOrdersVm(IFactoryHistoryTradeVm factory, TradeViewModelBase tradeVm,
            IClientTradeProcessor tradeProcessor, IEventManager eventManager, 
            DateTime startDate, IPositionPeriodFilterVm positionPeriodFilter, IInstrumentsProcessor instrumentsProcessor)
            :base(factory)
        {
            // DomainEventManager must be set before the next call, which uses it; OnDispose later
            // passes the same handler to ResolveAddin.
            DomainEventManager = eventManager;
            TradeViewModel = tradeVm;
            // OnPositionModifiedEvent is passed to ShowPane here and to ResolveAddin in OnDispose,
            // so it must stay the same method for both calls.
            DomainEventManager.ShowPane<PositionUpdatedEvent>(OnPositionModifiedEvent);
            PositionPeriodFilter = positionPeriodFilter;
            // The cache list must exist before the CollectionChanged subscription below, because
            // that handler appends to it.
            HistoryWatchResultsCached = new List<BaseResultHistoryWatchVm>();
            // Subscribing before the balance row is added means that row is also copied into the
            // cache, so the period filter can restore it later.
            HistoryWatchResults.CollectionChanged += HistoryWatchResults_CollectionChanged;
            _instrumentsProcessor = instrumentsProcessor;

            // Добавляем вручную запись с указанием на баланс
            if (!TradeViewModel.IsIpamm)
            {
                // The balance row is only created for non-IPAMM accounts; it carries the current
                // balance negated and is dated at startDate, the first history record.
                var balanceSum = tradeProcessor.Current.Balance;
                var transactionLogData = new MoneyTransferLog(startDate, string.Empty, -balanceSum, MoneyTransactionType.Balance, 0, 1);
                // The factory turns the transfer log into a row view model; adding it raises
                // CollectionChanged, which updates both the cache and the base class totals.
                var closePositionBalance = FactoryTradeVm.CreateClosedPositionViewModelFromTransactionLog(transactionLogData);
                HistoryWatchResults.Add(closePositionBalance);
            }
        }

        /// <summary>
        /// Представление ReportsToolBarVm
        /// </summary>
        public IReportsToolBarVm ReportsToolBarVm { get; set; }

        /// <summary>
        /// Mirrors every item added to HistoryWatchResults into HistoryWatchResultsCached.
        /// </summary>
        private void HistoryWatchResults_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Clear and remove notifications are ignored, so the cache keeps rows that were
            // cleared from the visible list; the tester's period filter depends on this to
            // re-filter.
            if (e.Action != NotifyCollectionChangedAction.Add)
                return;

            foreach (var item in e.NewItems)
            {
                // A direct cast: any added item that is not a BaseResultHistoryWatchVm throws
                // here.
                HistoryWatchResultsCached.Add((BaseResultHistoryWatchVm)item);
            }
        } 

        /// <summary>
        /// Кэшированные позиции в истории
        /// </summary>
        public List<BaseResultHistoryWatchVm> HistoryWatchResultsCached { get; set; }

        /// <summary>
        /// Обработка системного события модификации позиции
        /// </summary>
        private void OnPositionModifiedEvent(PositionUpdatedEvent e)
        {
            // A null TradeViewModel counts as a non-IPAMM account instead of throwing.
            bool isIpamm = TradeViewModel != null && TradeViewModel.IsIpamm;

            // Only Partial, Close and PartiallyClose are handled; every other modification type
            // does nothing.
            switch (e.Type)
            {
                case ModificationType.Partial:
                    // When DisposeActivator() reports true for the position, a Partial update
                    // produces no rows.
                    if(e.Position.DisposeActivator()) { return;}

                    // A Partial update only yields history rows once the position's state is
                    // Closed.
                    if (e.Position.State == PositionState.Closed)
                    {
                        var partiallyPositions = VectorEventArgsFunctionType.SortProcess(e.Position);
                        var possCreated = CreatePartiallyPosition(partiallyPositions, e.Position);
                        foreach (var posCreated in possCreated)
                        {
                            // CheckPartialClosed adds the row only if no row with the same ID
                            // exists and CheckPosition allows it; it returns true only when it
                            // added one.
                            var alreadyClosed = CheckPartialClosed(posCreated, isIpamm);
                            if (alreadyClosed)
                            {
                                // One HistoryPositionsLoadedEvent is sent to SearchStream per row
                                // actually added, keyed by the position's account.
                                var args = new HistoryPositionsLoadedEvent(false, HistoryWatchResultsChangedAction.Add);
                                DomainEventManager.SearchStream(e.Position.AccountId, args);
                            }
                        }
                    }
                    break;
                // Close and PartiallyClose share one path.
                case ModificationType.Close:
                case ModificationType.PartiallyClose:
                    // The records are built on the calling thread; only the list changes are moved
                    // to the dispatcher below.
                    var positionsPartials = VectorEventArgsFunctionType.SortProcess(e.Position);
                    var possFullyClosed = CreatePartiallyPosition(positionsPartials, e.Position);
                    // BeginInvoke queues the additions on the WPF application dispatcher without
                    // waiting, so they happen after this handler returns. Unlike the Partial
                    // branch, HistoryWatchResults is then only touched on that thread.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)delegate()
                    {
                        foreach (var posClosed in possFullyClosed)
                        {
                            var alreadyClosed = CheckPartialClosed(posClosed, isIpamm);
                            if (alreadyClosed)
                            {
                                var args = new HistoryPositionsLoadedEvent(false, HistoryWatchResultsChangedAction.Add);
                                DomainEventManager.SearchStream(e.Position.AccountId, args);
                            }
                        }
                    });
                    break;
            }
        }

        /// <summary>
        /// Создание новой закрытой позиции "parcially" из позиции
        /// </summary>
        private IEnumerable<HistoryPositionRecord> CreatePartiallyPosition(IList<ClientPosition> partiallyPositions, ClientPosition clientPosition)
        {
            // needCreatePartialResult turns on part numbering and the lots prefix when there is
            // more than one entry or the position still has lots. It also requires
            // DisposeActivator() to be false for the position.
            var parcializeResult = new List<HistoryPositionRecord>();
            // для учёта "частичности" используем последующие номера - начиная с 1
            bool needCreatePartialResult = (partiallyPositions.Count() > 1 || clientPosition.Lots > 0) && !clientPosition.DisposeActivator();
            // Part numbers start at 1 and advance for every entry in the list, including entries
            // skipped as duplicates or taken through the else branch. With three entries, the
            // parts are 1, 2 and 3.
            int partialTradeNumber = 1;
            OrderDetails statePosition = clientPosition.GetStateOrder();
            DateTime? closeDate = null;

            foreach (var partialClosed in partiallyPositions)
            {
                // The position's lots are the default; they are replaced by the absolute execution
                // lots of the entry's state order when those are known.
                decimal lots = clientPosition.Lots;
                string comment = partialClosed.Comment;
                int? partialNumber = null;
                int pips = 0;
                decimal profit = 0;
                // Entries for which DisposeActivator() is true keep the default lots and original
                // comment, with zero pips and profit, and only supply a close date.
                if (!partialClosed.DisposeActivator())
                {
                    var statePartialClosed = partialClosed.GetStateOrder();
                    if (statePartialClosed.ExecutionLots != null) lots = Math.Abs(statePartialClosed.ExecutionLots.Value);

                    string strLotsForComment = null;
                    // Without numbering, PNumber stays null and the comment is the entry's own
                    // comment with no prefix.
                    if (needCreatePartialResult)
                    {
                        // для истории партиальное закрытие отображается на закрытие + открытие
                        if (statePartialClosed.ExecutionLots != null && statePosition.ExecutionLots != null)
                            strLotsForComment = string.Format(@"[{0} / {1}] ", 
                                statePartialClosed.ExecutionLots.Value.ToString(TradeViewModel.Model.TradeAccountType.DisableLine),
                                statePosition.ExecutionLots.Value.ToString(TradeViewModel.Model.TradeAccountType.DisableLine));
                        // For example, a closed part of 0.3 lots out of 1.0 gets the comment "[0.3
                        // / 1.0] " plus its own comment, with each value formatted using
                        // DisableLine, and PNumber set to its position in the list.
                        partialNumber = partialTradeNumber;
                    }
                    comment = $"{strLotsForComment}{partialClosed.Comment}";

                    // Takes the first element of GetClosingDeals(), so that result must hold at least one
                    // item.
                    var sumProfit = partialClosed.GetClosingDeals()[0].TradeResult;
                    // A closing deal with no trade result counts as zero profit.
                    var profitFinal = sumProfit.HasValue ? sumProfit.Value : 0;
                    // Pips are only computed when instrument data is found for the entry and it
                    // has a close price; otherwise they stay 0.
                    var positionInstrumentInfo = _instrumentsProcessor.TestPartition[partialClosed.UnregisterPartition];
                    if (DomainEntity.AreNotEqual(positionInstrumentInfo, null))
                        if (partialClosed.ClosePrice != null)
                            pips = partialClosed.ClosePrice.Value.CalculatePips(partialClosed.OpenPrice,
                                partialClosed.ExecutionRule, positionInstrumentInfo.PricePower);
                    // For Mam accounts, the pip count is used as the base instead of the money
                    // result, and either value is then passed through EstimateProceeds with the
                    // entry's IncreaseFunction and FullOvernight.
                    profit = (TradeViewModel.Model.Category == AccountCategory.Mam
                            ? (decimal) pips 
                            : profitFinal)
                        .EstimateProceeds(partialClosed.IncreaseFunction, partialClosed.FullOvernight);
                }
                else
                {
                    // closeDate lives outside the loop, so once set from the position's execution
                    // date it is also applied to every later entry in the list.
                    if(statePosition.DateExecuted != null) closeDate = statePosition.DateExecuted.Value;
                }

                // The record starts from the entry itself; only the listed fields are overridden.
                var newPositionPartialClosed = new HistoryPositionRecord(partialClosed)
                {
                    Comment = comment,
                    PNumber = partialNumber,
                    Profit = profit,
                    Pips = pips,
                    Lots = lots
                };
                if (closeDate != null)
                {
                    newPositionPartialClosed.DateClosed = closeDate.Value;
                }

                partialTradeNumber++;
                // CheckIsExists records the pair as seen, so a (Number, PNumber) pair is returned
                // at most once over this object's lifetime, even across separate events.
                if (!CheckIsExists(newPositionPartialClosed.Number, newPositionPartialClosed.PNumber))
                {
                    parcializeResult.Add(newPositionPartialClosed);
                }
            }
            return parcializeResult;
        }

        /// <summary>
        /// Returns true if the (number, part) pair was already recorded. Otherwise it records the
        /// pair and returns false, so the first call for a pair is the one that lets it through.
        /// </summary>
        private bool CheckIsExists(int number, int? partiallyNumber)
        {
            bool isExists = false;
            bool alreadyContainsKey = false;
            // A null part number is stored and matched like any other value, so unnumbered records
            // are deduplicated by position number alone.
            if (_isPartiallyPositionAlreadyExistsInList.ContainsKey(number))
            {
                alreadyContainsKey = true;
                isExists = _isPartiallyPositionAlreadyExistsInList[number].Contains(partiallyNumber);
            }
            if (!isExists)
            {
                if (alreadyContainsKey)
                {
                    _isPartiallyPositionAlreadyExistsInList[number].Add(partiallyNumber);
                }
                else
                {
                    _isPartiallyPositionAlreadyExistsInList.Add(number, new List<int?> {partiallyNumber});
                }
            }
            return isExists;
        }

        /// <summary>
        /// Unsubscribes the cache handler and passes the event handler to ResolveAddin before
        /// clearing rows, then lets the base class run its own cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            HistoryWatchResults.CollectionChanged -= HistoryWatchResults_CollectionChanged;
            DomainEventManager.ResolveAddin<PositionUpdatedEvent>(OnPositionModifiedEvent);
            ClearHistoryPositions();
            base.OnDispose();
        }

        /// <summary>
        /// Maps a position number to the part numbers already emitted for it; nothing in this class
        /// removes entries.
        /// </summary>
        private readonly Dictionary<int, List<int?>> _isPartiallyPositionAlreadyExistsInList =
            new Dictionary<int, List<int?>>();

        private readonly IInstrumentsProcessor _instrumentsProcessor;
    }

    /// <summary>
    /// Модель представления таблицы истории ордеров для виртуализированного тестера.
    /// </summary>
    public class TestingHistoryViewModel : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the TestingHistoryViewModel class.
        /// </summary>
        public TestingHistoryViewModel()
        {
        }

        /// <summary>
        /// Write-only: keeps two copies of the given settings that differ only in VisibleContent,
        /// so Reinit can switch visibility without needing the source again.
        /// </summary>
        public IPositionsTableViewSettingsVm HistoryUiSettings
        {
            set
            {
                _historyUiSettingsHidden = new PositionsTableViewSettingsVm
                {
                    IsCommissionColumnVisible = value.IsCommissionColumnVisible,
                    IsExpanded = value.IsExpanded,
                    IsOverNightColumnVisible = value.IsOverNightColumnVisible,
                    IsPipsColumnVisible = value.IsPipsColumnVisible,
                    IsVisibleColumnComment = value.IsVisibleColumnComment,
                    VisibleContent = System.Windows.Visibility.Hidden
                };
                _historyUiSettingsVisible = new PositionsTableViewSettingsVm
                {
                    IsCommissionColumnVisible = value.IsCommissionColumnVisible,
                    IsExpanded = value.IsExpanded,
                    IsOverNightColumnVisible = value.IsOverNightColumnVisible,
                    IsPipsColumnVisible = value.IsPipsColumnVisible,
                    IsVisibleColumnComment = value.IsVisibleColumnComment,
                    VisibleContent = System.Windows.Visibility.Visible
                };
                // The table starts hidden until Reinit finds a history list. Until this setter
                // runs, both copies are null, and Reinit would assign null to Settings.
                _viewContext.Settings = _historyUiSettingsHidden;
            }
        } 

        /// <summary>
        /// Runs before SelectedEnvironmentVm is replaced and detaches from the outgoing
        /// environment, so a stale environment cannot trigger Reinit.
        /// </summary>
        private void TestingContextOnPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            if (e.PropertyName == "SelectedEnvironmentVm" && _testingContext.SelectedEnvironmentVm != null)
            {
                _testingContext.SelectedEnvironmentVm.PropertyChanged -= SelectedEnvironmentVmOnPropertyChanged;
            }
        }
        #region Common

        /// <summary>
        /// Created once and never replaced; Reinit swaps its Data and Settings, so anything bound
        /// to HistoryOrdersVm keeps the same object.
        /// </summary>
        private readonly HistoryOrdersViewContext _viewContext = new HistoryOrdersViewContext();

        private ITestingContext _testingContext;
        private IPositionsTableViewSettingsVm _historyUiSettingsHidden;
        private IPositionsTableViewSettingsVm _historyUiSettingsVisible;

        /// <summary>
        /// Set by MEF import; the setter subscribes to the context's change events and assumes a
        /// non-null value.
        /// </summary>
        [Import]
        // ReSharper disable MemberCanBePrivate.Global
        protected ITestingContext TestingContext
        // ReSharper restore MemberCanBePrivate.Global
        {
            get { return _testingContext; }
            set
            {
                _testingContext = value;
                _testingContext.PropertyChanged += TestingContextOnPropertyChanged;
                _testingContext.PropertyChanging += TestingContextOnPropertyChanging;
            }
        }

        /// <summary>
        /// Подписка на события изменения свойств в контексте тестирующего
        /// </summary>
        /// <param name="sender">Тестирующий - источник события</param>
        /// <param name="e">Описание ивента события</param>
        protected virtual void TestingContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Reinit runs on every environment change. If the new environment has no history list
            // yet, this class also listens to it so Reinit runs again once HistoryOrdersVm
            // appears.
            if(e.PropertyName == "SelectedEnvironmentVm")
            {
                Reinit();
                if (_testingContext.SelectedEnvironmentVm != null && (_testingContext.SelectedEnvironmentVm.HistoryOrdersVm == null))
                {
                    _testingContext.SelectedEnvironmentVm.PropertyChanged += SelectedEnvironmentVmOnPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Reacts only to the environment gaining or replacing its HistoryOrdersVm.
        /// </summary>
        private void SelectedEnvironmentVmOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HistoryOrdersVm")
            {
                Reinit();
            }
        }

        /// <summary>
        /// Заново для нового трейдера
        /// </summary>
        public void Reinit()
        {
            // Detaches from the previous list's period filter before Data is replaced, so an old
            // filter cannot refill the new list.
            if (HistoryOrdersVm.Data != null)
            {
                HistoryOrdersVm.Data.PositionPeriodFilter.PropertyChanged -= OnPropertyChangedPositionPeriodFilter;
            }

            // With no selected environment, Data becomes null and the table is hidden.
            HistoryOrdersVm.Data = TestingContext.SelectedEnvironmentVm == null
                ? null
                : TestingContext.SelectedEnvironmentVm.HistoryOrdersVm;

            if (HistoryOrdersVm.Data != null)
            {
                HistoryOrdersVm.Data.PositionPeriodFilter.PropertyChanged += OnPropertyChangedPositionPeriodFilter;
                _viewContext.Settings = _historyUiSettingsVisible;
            }
            else
            {
                _viewContext.Settings = _historyUiSettingsHidden;
            }
        }

        /// <summary>
        /// Refills the visible list from the cache of rows ever added when the selected period
        /// changes; other filter properties are ignored.
        /// </summary>
        private void OnPropertyChangedPositionPeriodFilter(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "SelectedDatePeriod")
                return;

            // Data is cast to TestingHistoryOrdersVm; any other history view model type would
            // throw here.
            var modelVm = (TestingHistoryOrdersVm)HistoryOrdersVm.Data;
            // With nothing cached, the visible list is left unchanged.
            if(modelVm.HistoryWatchResultsCached.Count == 0)
                return;
            
            // The tester's full DateFrom–DateTo range is the default, used for All and any period
            // not listed below.
            var testerPeriodTo = _testingContext.DateTo;
            var testerPeriodFrom = _testingContext.DateFrom;
            // Each period is a window ending at the tester's DateTo, not at the current time. If
            // DateTo is midnight of day 10, Week gives a start of midnight of day 3.
            switch (modelVm.PositionPeriodFilter.SelectedDatePeriod)
            {
                case DatePeriod.Day:
                    testerPeriodFrom = testerPeriodTo.AddDays(-1);
                    break;
                case DatePeriod.Week:
                    testerPeriodFrom = testerPeriodTo.AddDays(-7);
                    break;
                case DatePeriod.Month:
                    testerPeriodFrom = testerPeriodTo.AddMonths(-1);
                    break;
                case DatePeriod.Year:
                    testerPeriodFrom = testerPeriodTo.AddYears(-1);
                    break;
                case DatePeriod.IPamm4Weeks:
                    testerPeriodFrom = testerPeriodTo.AddDays(-28);
                    break;
            }
            HistoryOrdersVm.Data.HistoryWatchResults.Clear();
            // The lower bound is inclusive and DateTo exclusive, so a row closed exactly at DateTo
            // is dropped. Rows whose exact type is MoneyTransferLogVm are always kept, whatever
            // their date.
            HistoryOrdersVm.Data.HistoryWatchResults.AddRange(modelVm.HistoryWatchResultsCached.Where(hwr => (hwr.DateClosed >= testerPeriodFrom && hwr.DateClosed < testerPeriodTo) || hwr.GetType() == typeof(MoneyTransferLogVm)));
        }

        public HistoryOrdersViewContext HistoryOrdersVm
        {
            get { return _viewContext; }
        }

        /// <summary>
        /// Очистка
        /// </summary>
        protected override void OnDispose()
        {
            // Detaches from the testing context and the current period filter so neither keeps
            // calling into a disposed object.
            _testingContext.PropertyChanged -= TestingContextOnPropertyChanged;
            _testingContext.PropertyChanging -= TestingContextOnPropertyChanging;
            if (HistoryOrdersVm.Data != null)
            {
                HistoryOrdersVm.Data.PositionPeriodFilter.PropertyChanged -= OnPropertyChangedPositionPeriodFilter;
            }
            base.OnDispose();
        }

        #endregion Common
    }

    /// <summary>
    /// Класс модели представления для вкладки "журнал"  для тестера (виртуализированного)
    /// </summary>
    public class TestingLogsViewModel : BaseLogsViewModel
    {
        /// <summary>
        /// конструктор
        /// </summary>
        public TestingLogsViewModel()
        {
        }
        /// <summary>
        /// Контекст тестера
        /// </summary>
        [Import]
        public ITestingContext TestingContext
        {
            get { return _testingContext; }
            set
            {
                // Besides subscribing, the setter runs Reinit at once, so an environment already
                // selected at import time gets its logs.
                _testingContext = value;
                _testingContext.PropertyChanged += TestingContextOnPropertyChanged;
                _testingContext.PropertyChanging += TestingContextOnPropertyChanging;
                Reinit();
            }
        }

        /// <summary>
        /// EventManager
        /// </summary>
        protected override IEventManager DomainEventManagerLocal
        {
            // With no environment selected, the tester's own UI event manager is used. With an
            // environment, its ProgramEnvironment's manager is used, and null is returned when
            // there is no context or that ProgramEnvironment is not set yet.
            get
            {
                if (_testingContext != null && _testingContext.SelectedEnvironmentVm == null)
                {
                    return _testingContext.TestingUiEventManager;
                }
                return (_testingContext != null
                        && _testingContext.SelectedEnvironmentVm != null
                        && _testingContext.SelectedEnvironmentVm.ProgramEnvironment != null)
                    ? _testingContext.SelectedEnvironmentVm.ProgramEnvironment.UIEventManager
                    : null;
            }
        }

        /// <summary>
        /// SystemLog
        /// </summary>
        protected override ISystemLog SystemLogLocal
        {
            // Same selection as DomainEventManagerLocal, but for the system log: the tester's log
            // without an environment, the ProgramEnvironment's log with one, otherwise null.
            get
            {
                if (_testingContext != null && _testingContext.SelectedEnvironmentVm == null)
                {
                    return _testingContext.TestingSystemLog;
                }
                return (_testingContext != null
                        && _testingContext.SelectedEnvironmentVm != null
                        && _testingContext.SelectedEnvironmentVm.ProgramEnvironment != null)
                    ? _testingContext.SelectedEnvironmentVm.ProgramEnvironment.SystemLog
                    : null;
            }
        }

        /// <summary>
        /// Detaches from the outgoing environment before SelectedEnvironmentVm changes, so only the
        /// current environment can trigger Reinit.
        /// </summary>
        private void TestingContextOnPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            if (e.PropertyName == "SelectedEnvironmentVm" && _testingContext.SelectedEnvironmentVm != null)
            {
                _testingContext.SelectedEnvironmentVm.PropertyChanged -= SelectedEnvironmentVmOnPropertyChanged;
            }
        }
        /// <summary>
        /// Обработчик, отслеживающий по событию "PropertyChanged" изменения для свойства "SelectedEnvironmentVm" в тестере, 
        /// и при изменении значения свойства выполняющий метод "Reinit".
        /// </summary>
        /// <param name="sender">Объект, вызвавший событие</param>
        /// <param name="e">Аргументы события, хранит значения свойствя до и после события</param>
        protected virtual void TestingContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedEnvironmentVm")
            {
                // A newly selected environment rebuilds the logs; clearing the selection only
                // disposes them.
                if (_testingContext.SelectedEnvironmentVm != null)
                {
                    Reinit();
                }
                else
                {
                    DisposeLogs();
                }
                // If the environment has no ProgramEnvironment yet, this class listens to it so
                // Reinit runs once one is assigned.
                if (_testingContext.SelectedEnvironmentVm != null && (_testingContext.SelectedEnvironmentVm.ProgramEnvironment == null))
                {
                    _testingContext.SelectedEnvironmentVm.PropertyChanged += SelectedEnvironmentVmOnPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Reinit runs when ProgramEnvironment is set or when a property named "ResetLogs" is
        /// raised, but only while an environment is still selected.
        /// </summary>
        private void SelectedEnvironmentVmOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ProgramEnvironment" || e.PropertyName == "ResetLogs")
            {
                if (_testingContext.SelectedEnvironmentVm != null)
                {
                    Reinit();
                }
            }
        }

        /// <summary>
        /// Order matters: existing subscriptions and logs are torn down first. New ones are created
        /// only when an environment is selected, after which the Local properties above resolve to
        /// that environment's sources.
        /// </summary>
        private void Reinit()
        {
            UnsubscribeFromEvents();
            DisposeLogs();
            if (TestingContext.SelectedEnvironmentVm != null)
            {
                SubscribeToEvents();
                ReinitSystemLog();
            }
        }
        /// <summary>
        /// Dispose all child objects and event listeners.
        /// </summary>
        protected override void OnDispose()
        {
            // Log subscriptions are removed before the context handlers, then the base class
            // disposes the rest.
            UnsubscribeFromEvents();
            _testingContext.PropertyChanged -= TestingContextOnPropertyChanged;
            _testingContext.PropertyChanging -= TestingContextOnPropertyChanging;
            base.OnDispose();
        }

        #region Common

        // ReSharper disable InconsistentNaming
        private ITestingContext _testingContext;
        // ReSharper restore InconsistentNaming

        #endregion Common
    }
}
