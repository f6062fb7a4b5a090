/*
 * Closes a trading account's open positions after two confirmations and shows progress in a
 * dialog. CloseAll creates a fresh instance and runs Process, which asks which categories to
 * close, shows which categories exist, and then calls Start. Start fixes the target ids,
 * subscribes to server position changes and launches the account's close task. While the task
 * runs, OnServerPositionModified counts confirmed closes, and Stop tallies the results,
 * unsubscribes and logs. If the task fails because the account is logged out, OnClosePositionsFail
 * waits for a relogin before finishing, and RetryAction calls Start again with the ids not yet
 * confirmed closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using Common.UI;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.View.Controls;
using GarsaVik.Client.ViewModel.View.Interfaces.Windows;
using GarsaVik.Client.ViewModel.WindowsContexts;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using NLog;
using AccountCategory = GarsaVik.Model.Trade.AccountCategory;

namespace GarsaVik.Client.ViewModel.Trade
{
    /// <summary>
    /// Компонент, выполняющий закрытие открытых позиций указанных счетов и/или инструментов.
    /// </summary>
    public sealed class ClosePositionsManager
    {
        /// <summary>
        /// Выполняет закрытие открытых позиций для заданных торговой и доменных моделей.
        /// </summary>
        /// <param name="tradeProcessor">Торговая модель, с которой связаны позиции.</param>
        /// <param name="domainEventManager">Управляющий модели.</param>
        /// <param name="instrumentsVm">Модель торговых инструментов.</param>
        /// <param name="systemLog">Лог для логгирования.</param>
        /// <param name="guidsToClose">Guids открытых позиций, которые требуется закрыть.</param>
        /// <param name="tradeSystemName">Наименование торговой системы для закрытия (если это требуется).</param>
        public static void CloseAll(IClientTradeProcessor tradeProcessor, IEventManager domainEventManager, IInstrumentsVm instrumentsVm, ISystemLog systemLog, Guid[] guidsToClose = null, string tradeSystemName = null)
        {
            // Each call gets its own instance, so the id lists and progress dialog of one run are
            // not shared with another.
            var manager = new ClosePositionsManager();
            manager.Process(tradeProcessor, domainEventManager, instrumentsVm, systemLog, guidsToClose );
        }

        private ClosePositionsManager()
        {
        }

		/// <summary>
		/// Ids targeted by the current attempt. The count is the progress denominator and the basis
		/// of the error count when no per-position results arrive. Start refills this list on every
		/// attempt.
		/// </summary>
		private readonly List<Guid> _idsToClose = new List<Guid>();
        /// <summary>
        /// Ids counted as closed, taken from server close events or, after a relogin, recomputed
        /// from the positions that are no longer open.
        /// </summary>
        private readonly List<Guid> _idsClosed = new List<Guid>();
        /// <summary>
        /// Created unsignaled. It blocks the fault handler until OnAccountRelogin reports that the
        /// account logged in again.
        /// </summary>
        private readonly ManualResetEvent _loginResetEvent = new ManualResetEvent(false);

        private IClientTradeProcessor _tradeProcessor;
        private IEventManager _domainEventManager;
        private IInstrumentsVm _instrumentsVm;
        private ISystemLog _systemLog;
        /// <summary>
        /// Progress dialog created in Process, whose CleanSymbol callback is RetryAction.
        /// </summary>
        private ActionTableClientScope _dialog;
        /// <summary>
        /// Categories chosen by the user, used both to pick positions and as an argument to the
        /// account's close call.
        /// </summary>
        private PositionCloseFilter _closeFilter;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private void Process(IClientTradeProcessor tradeProcessor, IEventManager domainEventManager, IInstrumentsVm instrumentsVm, ISystemLog systemLog, Guid[] guidsToClose, string tradeSystemName = null)
        {
            // Anything other than an explicit true result from the first dialog, including null,
            // ends the run.
            var filterDialog = TradeDialogFactory.ShowResource();
            var openResult = filterDialog.OpenQueue();
            if (openResult == true)
            {
                if (!tradeProcessor.HasCurrentAccount)
                {
                    SolutionOptionsClientScope.ConnectBookmark().OpenQueue();
                    return;
                }

                // Each checked box adds one flag; for example, checking winning and pending gives
                // Winning | Pending.
                var closeFilter = PositionCloseFilter.None;
                if (filterDialog.UncheckPage)
                    closeFilter |= PositionCloseFilter.Winning;
                if (filterDialog.BatchBuildSelection)
                    closeFilter |= PositionCloseFilter.Losing;
                if (filterDialog.DeleteOptions)
                    closeFilter |= PositionCloseFilter.Pending;

                // Categories actually present among the open positions, limited to guidsToClose
                // when it is given.
                var closeFilterEventArgs = GetAvailableFilter(tradeProcessor.Current, guidsToClose);

                Logger.Info(string.Format("CloseAllPositions happened. Attempt to close checked positions: Profitable= {0}, Unprofitable= {1}, Pending= {2}",
                    closeFilter.HasFlag(PositionCloseFilter.Winning),
                    closeFilter.HasFlag(PositionCloseFilter.Losing),
                    closeFilter.HasFlag(PositionCloseFilter.Pending)));
                Logger.Info(string.Format("Available positions to close are: {0}", closeFilterEventArgs));

                var openWindowResult = TradeDialogFactory.SplitAddin(closeFilter, closeFilterEventArgs).OpenQueue();
                if (openWindowResult == true)
                {
                    // The account is checked again after the confirmation dialog closes, because
                    // the connection state can differ by then.
                    if (!tradeProcessor.HasCurrentAccount)
                    {
                        SolutionOptionsClientScope.ConnectBookmark().OpenQueue();
                        return;
                    }

                    // State is stored only after both confirmations, because Start, Stop and the
                    // event handlers read these fields.
                    _closeFilter = closeFilter;

                    _tradeProcessor = tradeProcessor;
                    _domainEventManager = domainEventManager;
                    _instrumentsVm = instrumentsVm;
                    _systemLog = systemLog;

                    _dialog = TradeDialogFactory.SortProcess();
                    _dialog.CleanSymbol = RetryAction;
                    var success = Start(guidsToClose);
                    // Start returns false when nothing matches; the error message is then shown
                    // and the progress dialog is not opened.
                    if (!success)
                    {
                        SolutionOptionsClientScope.ClearSymbol(ResourcesLocalization.Resources.PositionWatchViewModel_MessageDialog_ErrorClose,
                            GarsaVik.Model.Client.Login.Enums.MessageType.Information, false).OpenQueue();
                        _dialog.SortSolution();
                        _dialog.AttachOutline();
                    }
                    else
                        _dialog.OpenQueue();
                }
            }
        }

        private bool Start(Guid[] guidsToClose)
        {
            var account = _tradeProcessor.Current;
            // The subscription is made before the close call so that close events arriving during
            // it are counted; Stop removes it.
            _domainEventManager.ShowPane<ServerPositionChangedEvent>(account.Id, OnServerPositionModified);
            _idsToClose.Clear();
            // When no explicit ids are given, every open position matching the filter is targeted.
            if (guidsToClose == null)
            {
                //Closing not only the taped ones
                var ids = GetMatchingPositions(account, _closeFilter);
                _idsToClose.AddRange(ids);
            }
            else
            {
                _idsToClose.AddRange(guidsToClose);
            }

            // With nothing to close, the method returns before touching the dialog or calling the
            // server.
            if (_idsToClose.Count == 0)
                return false;

            _idsClosed.Clear();
            // Progress resets to 0, the total becomes the target count, and the success and error
            // counts stay null until Stop fills them.
            _dialog.CheckStream = 0;
            _dialog.CopyControl = _idsToClose.Count;
            _dialog.InsertEditor = null;
            _dialog.ReduceBuilder = null;
            _dialog.LoadToolbar();

            var task = account.ClosePositions(_idsToClose.ToArray(), _closeFilter);

            task.FreeDatabase(t => Stop(t.Result));

            // The caller's synchronization context is captured so the fault handler can run Stop
            // on it, which requires SynchronizationContext.Current to be set where Start is
            // called.
            var ctx = SynchronizationContext.Current;
            task.ContinueWith(t => OnClosePositionsFail(t, ctx), TaskContinuationOptions.OnlyOnFaulted);
            // The dialog's SplitDockingPane callback calls FreeDatabase on this run's task.
            _dialog.SplitDockingPane = () => task.FreeDatabase();

            return true;
        }

        private void Stop(ClosePositionResult[] outputs)
        {
            _dialog.CheckStream = 1;
            int successCount;
            int errorsCount;
            // With server results, rejected closes count as neither success nor error. For
            // example, OK, OK, PositionCloseReject and one other code give 2 successes, 1 error
            // and 3 logged in total.
            if (outputs != null)
            {
                successCount = outputs.Count(o => o.ErrorCode == ServerErrorCode.OK);

                errorsCount = outputs.Count(o => (o.ErrorCode != ServerErrorCode.OK) &&
                                                 (o.ErrorCode != ServerErrorCode.PositionCloseReject));
            }
            else
            {
                // Without results, the counts come from _idsClosed; for example, 5 targeted and 3
                // closed give 3 successes and 2 errors.
                successCount = _idsClosed.Count;
                errorsCount = (_idsToClose.Count - _idsClosed.Count);
            }
            
            _dialog.InsertEditor = successCount;
            // When there are no errors, the error count stays null, as Start left it.
            if (errorsCount > 0)
                _dialog.ReduceBuilder = errorsCount;
            // Unsubscribing here keeps later close events from changing the finished counts.
            _domainEventManager.ResolveAddin<ServerPositionChangedEvent>(OnServerPositionModified);
            _dialog.ClearComponent();
            _systemLog.WriteEvent(LogEvent.AllPositionsWereClosed, new Object[]{(successCount + errorsCount), successCount});

        }

        private void OnClosePositionsFail(Task<ClosePositionResult[]> task, SynchronizationContext context)
        {
            // This runs as a continuation of the faulted task and can block its thread while
            // waiting for a relogin. FreeDatabase turns the task's exception into a server error
            // code.
            var error = task.Exception.FreeDatabase();
            if (error == ServerErrorCode.AccountNotLoggedIn)
            {
                // The event is reset before subscribing so that a signal left over from an earlier
                // relogin cannot release the wait early.
                _loginResetEvent.Reset();
                _domainEventManager.ShowPane<AccountLoggedInEvent>(OnAccountRelogin);
                // Blocks until an AccountLoggedInEvent arrives, with no timeout.
                _loginResetEvent.WaitOne();
                // An AggregateException from waiting on the cancellable task's FreeDatabase result
                // is ignored, so reconciliation still runs.
                try
                {
                    ((CancellableTask<ClosePositionResult[]>)(object)task).FreeDatabase().Wait();
                }
                catch (AggregateException)
                {
                }

                context.Send(_ =>
                {
                    // A targeted id no longer among the open positions counts as closed; for
                    // example, 4 targeted with 1 still open gives 3 closed and 1 error in Stop.
                    var itemsToClose = _idsToClose.Except(_tradeProcessor.Current.OpenPositions.Select(p => p.Id)).ToList();
                    _idsClosed.Clear();
                    _idsClosed.AddRange(itemsToClose);
                    Stop(null);
                }, null);

            }
            else
            {
                // Other failures finish with the counts gathered from close events so far.
                context.Send(_ => Stop(null), null);
            }
        }

        private void OnAccountRelogin(AccountLoggedInEvent e)
        {
            // The handler unsubscribes first so it fires once per wait, then releases the blocked
            // fault handler.
            _domainEventManager.ResolveAddin<AccountLoggedInEvent>(OnAccountRelogin);
            _loginResetEvent.Set();
        }

        private void RetryAction()
        {
            // Without an account, the dialog's AttachOutline is called and the connect dialog is
            // shown instead of retrying.
            if (!_tradeProcessor.HasCurrentAccount)
            {
                _dialog.AttachOutline();
                SolutionOptionsClientScope.ConnectBookmark().OpenQueue();
                return;
            }

            // Only ids not yet confirmed closed are retried. Because a non-null array is passed,
            // Start uses it as given rather than reapplying the filter, and progress is then
            // measured against the remainder.
            var ids = _idsToClose.Except(_idsClosed).ToArray();
            Start(ids);
        }

        private void OnServerPositionModified(ServerPositionChangedEvent e)
        {
            // Only full and partial closes are counted.
            if (e.Type != ModificationType.Closed && e.Type != ModificationType.ClosedPartialy)
                return;

            if (!_tradeProcessor.HasCurrentAccount)
                return;

            // The position must still be among the current open positions; if it is not found, the
            // event is not counted.
            var p = _tradeProcessor.Current.OpenPositions.FirstOrDefault(x => x.Id == e.PositionId);
            if (DomainEntity.AreEqual(p, null))
                return;

            var instrument = _instrumentsVm.GetInstrumentVm(p.UnregisterPartition);
            // The dialog shows the symbol and number of the position just closed.
            _dialog.CloneTreeNode = instrument.Symbol;
            _dialog.SaveStore = p.Number;
            _idsClosed.Add(p.Id);
            // Progress is the closed fraction; for example, 3 of 4 targeted gives 0.75.
            _dialog.CheckStream = _idsClosed.Count / (double)_idsToClose.Count;
        }

        private PositionCloseFilter GetAvailableFilter(TradeAccount account, Guid[] guids)
        {
            var hasNonProfitablePositions = false;
            var hasProfitablePositions = false;
            var pendingPositionsExist = false;
            var isReal = account.Category == AccountCategory.Real;
            // Each position in scope takes the first category it matches, checked as Pending, then
            // Winning, then Losing, so it raises at most one flag.
            foreach (var position in account.OpenPositions)
            {
                if (guids == null || guids.Contains(position.Id))
                {
                    if (position.MatchesCloseFilter(PositionCloseFilter.Pending, isReal))
                        pendingPositionsExist = true;
                    else if (position.MatchesCloseFilter(PositionCloseFilter.Winning, isReal))
                        hasProfitablePositions = true;
                    else if (position.MatchesCloseFilter(PositionCloseFilter.Losing, isReal))
                        hasNonProfitablePositions = true;
                }
                // The scan stops early once all three categories have been found.
                if(pendingPositionsExist)
                {    
                    if (hasNonProfitablePositions)
                    {
                        if (hasProfitablePositions)
                            break;
                    }
                }
            }

            // No positions in scope yields None; for example, one pending and one losing position
            // yield Losing | Pending.
            var result = PositionCloseFilter.None;
            if (hasNonProfitablePositions)
                result |= PositionCloseFilter.Losing;
            if (hasProfitablePositions)
                result |= PositionCloseFilter.Winning;
            if (pendingPositionsExist)
                result |= PositionCloseFilter.Pending;

            return result;
        }

        private Guid[] GetMatchingPositions(TradeAccount account, PositionCloseFilter closeFilter)
        {
            var result = new List<Guid>();
            var isReal = account.Category == AccountCategory.Real;
            // Positions are taken in ascending number order, and the ids are returned in that
            // order.
            foreach (var p in account.OpenPositions.OrderBy(p => p.Number))
            {
                if (p.MatchesCloseFilter(closeFilter, isReal))
                    result.Add(p.Id);
            }

            return result.ToArray();
        }

    }
}
