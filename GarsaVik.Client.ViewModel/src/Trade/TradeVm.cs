/*
 * Keeps a trade account's view model in step with account events. At construction its handlers for
 * login, logout, margin call, instrument arrival and trade condition changes go to
 * DomainEventManager.ShowPane; on login of the current account, handlers for position updates and
 * reloads go there keyed by the account id. The first fill of active position view models waits
 * until both a login and a non-empty instrument arrival have been seen, using two flags under one
 * lock. For Ipamm accounts a timer is armed for the weekly close time from the account type and
 * re-armed after each firing. Disposal hands the handlers to ResolveAddin and clears the account
 * state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;
using NLog;
using Common.UI;
using Client.Contracts;
using Model.Client;
using Model;

namespace GarsaVik.Client.ViewModel.Trade
{
    [Export(typeof(TradeVm))]
    public sealed class TradeVm : TradeViewModelBase
    {
        #region StaticFields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion StaticFields

        #region Properties

        [Import]
        protected override IWindowOrderManagement WindowOrderManagement { get; set; }

        /// <summary>
        /// Its SortSolution result is used as the server time by both timer methods.
        /// </summary>
        [Import]
        private IUserManager UserProcessor { get; set; }

        #endregion Properties

        #region Fields
        private readonly IEventManager _domainEventManager;
        private readonly IFactoryTradeVm _factoryTradeVm;
        private readonly IClientTradeProcessor _clientTradeProcessor;

        /// <summary>
        /// This flag and _isLoadedActivePosition record which of the two arrivals has happened
        /// since the last fill; the event handlers read and set them while holding _syncActivePos.
        /// </summary>
        private bool _isLoadedInstrument;
        private bool _isLoadedActivePosition;
        private readonly object _syncActivePos = new object();
        /// <summary>
        /// Replaced by a new instance on every SetIpammTimer call; the instance created here is
        /// never started.
        /// </summary>
        private System.Timers.Timer _ipammTimer = new System.Timers.Timer();

        public IReportsToolBarVm ReportsToolBarVm { get; set; }

        #endregion Fields

        #region Ctor

        /// <summary>
        /// RegisterEvents runs before the dependency fields are assigned, because it uses the base
        /// DomainEventManager property, not _domainEventManager. The stored dependencies are used
        /// again by CloneForTestingReports.
        /// </summary>
        public TradeVm(TradeAccount model, IEventManager domainEventManager,
            IFactoryTradeVm factoryTradeVm, IClientTradeProcessor clientTradeProcessor, IReportsToolBarVm reportsToolBarVm)
            : base(model, domainEventManager, factoryTradeVm)
        {
            ReportsToolBarVm = reportsToolBarVm;
            RegisterEvents();
            _domainEventManager = domainEventManager;
            _factoryTradeVm = factoryTradeVm;
            _clientTradeProcessor = clientTradeProcessor;
        }

        #endregion Ctor


        #region PrivateMethods
        /// <summary>
        /// Builds one view model per position through the factory, passing UpdateTotalString as a
        /// callback, and skips positions the factory returns null for, so the second logged count
        /// can be lower than the first. Resetting both flags afterwards means the next first fill
        /// again waits for both a login and an instrument arrival.
        /// </summary>
        private void FillActivePosition(IReadOnlyCollection<ClientPosition> positions)
        {
            Logger.Info($"Fill Active Position positions.Count in model{positions.Count}");
            foreach (var position in positions)
            {
                var model = FactoryTradeVm.CreateActivePositionViewModel(position.UnregisterPartition, position, UpdateTotalString);

                if (model != null)
                    ActivePositions.Add(model);
            }
            Logger.Info($"Fill Active Position positions.Count in view model{ActivePositions.Count}");

            _isLoadedActivePosition = false;
            _isLoadedInstrument = false;
        }



        /// <summary>
        /// The per-account position handlers go to ResolveAddin before the lock is taken. Under the
        /// lock Model is nulled before UpdateTotalString runs, and both load flags are reset so
        /// that a later login starts the wait afresh.
        /// </summary>
        private void ClearTradeVm()
        {
            DomainEventManager.ResolveAddin<PositionUpdatedEvent>(OnPositionUpdated);
            DomainEventManager.ResolveAddin<ReloadActivePositionsEvent>(OnReloadActivePositions);
            lock (_syncActivePos)
            {
                Logger.Info("Clear trade vm. Start");
                Model = null;
                UpdateTotalString();
                _isLoadedInstrument = false;
                _isLoadedActivePosition = false;
                SelectedPosition = null;
                IsMarginCall = false;
                ClearActivePositions();
                Logger.Info("Clear trade vm. Stop");
            }
        }

        private void RegisterEvents()
        {
            DomainEventManager.ShowPane<AccountLoggedInEvent>(OnAccountLoggedIn);
            DomainEventManager.ShowPane<AccountLoggedOutEvent>(OnAccountLoggedOut);
            DomainEventManager.ShowPane<MarginCallEvent>(OnMarginCall);
            DomainEventManager.ShowPane<InstrumentsAddedEvent>(OnInstrumentsAdded);
            DomainEventManager.ShowPane<TradeConditionChangedEvent>(OnTradeConditionChanged);

        }

        /// <summary>
        /// Only the first arrival since the last fill proceeds. It fills only if a login already
        /// set _isLoadedActivePosition and the event carries at least one instrument. An empty
        /// arrival still sets the flag, which lets a later login do the fill, while further
        /// arrivals return early.
        /// </summary>
        private void OnInstrumentsAdded(InstrumentsAddedEvent e)
        {
            lock (_syncActivePos)
            {
                if (_isLoadedInstrument)
                    return;

                Logger.Info("Fill Active Position from OnInstrumentsAdded. Start");
                _isLoadedInstrument = true;
                if (_isLoadedActivePosition && e.Instrumments.Length > 0)
                    FillActivePosition(Model.OpenPositions);
                Logger.Info("Fill Active Position from OnInstrumentsAdded. End");
            }
        }

        /// <summary>
        /// Ignored while no account is loaded.
        /// </summary>
        private void OnTradeConditionChanged(TradeConditionChangedEvent e)
        {
            if (DomainEntity.AreEqual(Model, null))
                return;

            if (e.InstrumentsActivationStatusChanged)
                SolutionOptionsClientScope.SplitAddin().SortSolution();
        }

        /// <summary>
        /// The timer is armed only for Ipamm accounts, so only those stop it here.
        /// </summary>
        private void OnAccountLoggedOut(AccountLoggedOutEvent obj)
        {
            if (IsIpamm)
                UnsubscribeIpammTimer();
        }

        private void OnMarginCall(MarginCallEvent e)
        {
            IsMarginCall = e.IsMarginCall;
        }

        /// <summary>
        /// Events for any account other than _clientTradeProcessor.Current are ignored.
        /// ClearTradeVm must run before Model is assigned because it nulls Model and drops the
        /// previous account's position handlers; the new handlers are then keyed by the new
        /// Model.Id.
        /// </summary>
        private void OnAccountLoggedIn(AccountLoggedInEvent e)
        {
            if (DomainEntity.AreNotEqual(e.Account, _clientTradeProcessor.Current))
                return;

            ClearTradeVm();
            Model = e.Account;
            
            IsIpamm = e.Account.Category == AccountCategory.Ipamm;
            UpdateTotalString();
            DomainEventManager.ShowPane<PositionUpdatedEvent>(Model.Id, OnPositionUpdated);
            DomainEventManager.ShowPane<ReloadActivePositionsEvent>(Model.Id, OnReloadActivePositions);

            // Mirrors OnInstrumentsAdded: if instruments have already arrived the fill happens
            // here, otherwise OnInstrumentsAdded does it later.
            lock (_syncActivePos)
            {
                if (_isLoadedActivePosition)
                    return;

                Logger.Info("Fill Active Position from OnAccountLoggedIn. Start");
                _isLoadedActivePosition = true;
                if (_isLoadedInstrument)
                    FillActivePosition(Model.OpenPositions);
                Logger.Info("Fill Active Position from OnAccountLoggedIn. End");
            }
            if (IsIpamm)
                SetIpammTimer();
            Logger.Info(string.Format("Load position {0} for user {1}", ActivePositions.Count, Model.Number));
        }

        private void OnReloadActivePositions(ReloadActivePositionsEvent obj)
        {
            ReloadActivePositions(Model.OpenPositions);
        }

        /// <summary>
        /// Finds the next occurrence of the weekday GenerateBookmark, compared with DayOfWeek so
        /// Sunday is 0, at time of day FridayMarginTime from the server time. Example: margin time
        /// 21:00, day 5, server time Wednesday 10:00. Close time starts at Wednesday 21:00; 3 &lt;
        /// 5, so it moves back 3 days to Sunday and forward 5 to Friday 21:00, an interval of 59
        /// hours. On Saturday (6), or on Friday at or after 21:00, the second branch moves to the
        /// Friday of the following week.
        /// </summary>
        private void SetIpammTimer()
        {
            var fridayCloseTimeSpan = Model.TradeAccountType.FridayMarginTime;
            var fridayCloseTimeSpanDay = Model.TradeAccountType.GenerateBookmark;
            var serverTime = UserProcessor.SortSolution();
            var fridayCloseTime = serverTime.Date + fridayCloseTimeSpan;
            var serverTimeDay = (int) fridayCloseTime.DayOfWeek;
            if (serverTimeDay < fridayCloseTimeSpanDay)
            {
                fridayCloseTime = fridayCloseTime.AddDays(-serverTimeDay);
                fridayCloseTime = fridayCloseTime.AddDays(fridayCloseTimeSpanDay);
            }
            if (serverTimeDay > fridayCloseTimeSpanDay ||
                (serverTimeDay == fridayCloseTimeSpanDay && serverTime.Ticks >= fridayCloseTime.Ticks))
            {
                fridayCloseTime = fridayCloseTime.AddDays(-serverTimeDay);
                fridayCloseTime = fridayCloseTime.AddDays(7).AddDays(fridayCloseTimeSpanDay);
            }
            var interval = (fridayCloseTime - serverTime).TotalMilliseconds;
            Logger.Info("FridayCloseTime: {0}", fridayCloseTime);
            Logger.Info("ServerTime: {0}", serverTime);
            Logger.Info("Interval: {0}", interval);
            // A new timer is created on each call and replaces the field.
            _ipammTimer = new System.Timers.Timer(interval);
            _ipammTimer.Elapsed += IpammTimerElapsed;
            _ipammTimer.Start();
        }

        /// <summary>
        /// Stops, detaches and disposes the current timer; a later SetIpammTimer call is needed to
        /// arm a new one.
        /// </summary>
        private void UnsubscribeIpammTimer()
        {
            _ipammTimer.Stop();
            _ipammTimer.Elapsed -= IpammTimerElapsed;
            _ipammTimer.Dispose();
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread. If the server time is still
        /// before today's close time, the firing counts as early and the timer is only rebuilt.
        /// Otherwise the UI work goes through the dispatcher. Because the re-arm there runs after
        /// the close time on the target day, SetIpammTimer schedules the following week.
        /// </summary>
        void IpammTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            var serverTime = UserProcessor.SortSolution();
            var fridayCloseTime = serverTime.Date + Model.TradeAccountType.FridayMarginTime;
            Logger.Info("FridayCloseTime: {0}", fridayCloseTime);
            Logger.Info("ServerTime: {0}", serverTime);
            if (serverTime < fridayCloseTime)
            {
                Logger.Info("Looks like false triggering (IpammTimerElapsed). Need to reinitialize timer.");
                UnsubscribeIpammTimer();
                SetIpammTimer();
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Logger.Info("IpammTimerElapsed. Ipamm messagebox will be displayed.");
                    UnsubscribeIpammTimer();
                    var marketClosedMessage = SolutionOptionsClientScope.SortProcess();
                    marketClosedMessage.OpenQueue();
                    SetIpammTimer();
                    System.Windows.Application.Current.MainWindow.Focus();
                });
            }
        }

        /// <summary>
        /// Counterpart of RegisterEvents. The per-account position handlers go to ResolveAddin
        /// separately in ClearTradeVm, which OnDispose calls next.
        /// </summary>
        private void UnregisterEvents()
        {
            DomainEventManager.ResolveAddin<AccountLoggedInEvent>(OnAccountLoggedIn);
            DomainEventManager.ResolveAddin<MarginCallEvent>(OnMarginCall);
            DomainEventManager.ResolveAddin<InstrumentsAddedEvent>(OnInstrumentsAdded);
            DomainEventManager.ResolveAddin<AccountLoggedOutEvent>(OnAccountLoggedOut);
            DomainEventManager.ResolveAddin<TradeConditionChangedEvent>(OnTradeConditionChanged);

            if (IsIpamm)
                UnsubscribeIpammTimer();
        }

        /// <summary>
        /// Active and Update first remove any view model whose model has the same Id, then add a
        /// fresh one from the factory, so a position is never listed twice. Inactive and Delete
        /// remove it, and any other type is ignored.
        /// </summary>
        private void OnPositionUpdated(PositionUpdatedEvent e)
        {
            switch (e.Type)
            {
                case ModificationType.Active:
                case ModificationType.Update:
                    var existPos = ActivePositions.FirstOrDefault(pos => pos.Model.Id == e.Position.Id);
                    if (existPos != null)
                        RemoveActivePosition(existPos.Model);

                    var model = FactoryTradeVm.CreateActivePositionViewModel(e.Position.UnregisterPartition, e.Position, UpdateTotalString);
                    if (model != null)
                        ActivePositions.Add(model);
                    break;
                case ModificationType.Inactive:
                case ModificationType.Delete:
                    RemoveActivePosition(e.Position);
                    break;
            }
        }

        private void ReloadActivePositions(IReadOnlyCollection<ClientPosition> positions)
        {
            ClearActivePositions();
            FillActivePosition(positions);
        }

        #endregion PrivateMethods

        protected override void OnDispose()
        {
            UnregisterEvents();
            ClearTradeVm();
            base.OnDispose();
        }

        /// <summary>
        /// Needs a selected position with a model and a loaded account, otherwise it does nothing.
        /// 0 and -1 both remove the trailing stop, and any other value is set. The selected row
        /// takes the value in either case, including 0 or -1.
        /// </summary>
        public void SetTralingStop(int trailingStop)
        {
            if (SelectedPosition == null || DomainEntity.AreEqual(SelectedPosition.Model, null))
                return;

            if (DomainEntity.AreEqual(Model, null))
                return;

            if (trailingStop == 0 || trailingStop == -1)
                Model.RemoveTrailingStop(SelectedPosition.Model.Id);
            else
                Model.SetTrailingStop(SelectedPosition.Model.Id, trailingStop);
            SelectedPosition.TrailingStop = trailingStop;
        }

        /// <summary>
        /// Hides the base method with new. The clone gets the same dependencies and runs its own
        /// constructor, so it also registers its handlers through ShowPane; Model and IsIpamm are
        /// assigned in the initializer after the constructor has run.
        /// </summary>
        public new TradeVm CloneForTestingReports(TradeAccount baseTradeAccount)
        {
            return new TradeVm(baseTradeAccount, _domainEventManager, _factoryTradeVm, _clientTradeProcessor, ReportsToolBarVm)
            {
                Model = baseTradeAccount,
                IsIpamm = baseTradeAccount.Category == AccountCategory.Ipamm
            };
        }
    }
}
