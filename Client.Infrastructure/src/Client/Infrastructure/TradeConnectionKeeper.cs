/*
 * TrackLogin records the account being logged in and attaches continuations: success runs
 * ApplyTradeAccount, which publishes a logged-in notification and resets the reconnect flags,
 * while failure is only logged. Reconnect publishes a logged-out event, then, guarded by syncRoot
 * and the shared reconnectInProgress flag, disposes the operations and retries LoginTradeAccount
 * with a growing delay. The loop ends on success, on an empty account id, or on a server error
 * saying the account is unverified or not found; the last two publish their own notifications.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Model.Client;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Exceptions;
using NLog;

namespace Client.Infrastructure
{
    /// <summary>
    /// This class checks alive trade connection and on case of loss connection tries restore it
    /// </summary>
    internal sealed class TradeConnectionKeeper
    {
        #region Constants

        /// <summary>
        /// Thread.Sleep takes milliseconds, so the cap is three minutes and each step adds 0.7
        /// seconds.
        /// </summary>
        private const int MaxReconnectDelay = 180000;
        private const int ReconnectDelayStep = 700;

        private const string LoggedInMessage = "Trade account logged in: ";

        #endregion

        #region Fields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly GarsaVik.Client.Infrastructure.OperationsDecorator operations;

        private readonly object syncRoot = new object();
        private bool isReconnecting;
        private int reconnectDelay;
        /// <summary>
        /// Set when a logged-out event is published and cleared by ApplyTradeAccount, so each loss
        /// of connection is reported once.
        /// </summary>
        private bool disconnectNotified;
        private bool reconnected;
        private Guid accountId;

        #endregion

        public TradeConnectionKeeper(GarsaVik.Client.Infrastructure.OperationsDecorator operations)
        {
            this.operations = operations;
        }

        internal Guid AccountId
        {
            get { return accountId; }
            private set { accountId = value; }
        }

        public void Reconnect()
        {
            NotifyDisconnected();

            reconnected = false;

            // reconnectInProgress marks a reconnect already in progress; checked before and again inside
            // the lock so only one thread runs the retry loop.
            if (operations.reconnectInProgress)
                return;

            lock (syncRoot)
            {
                // A caller that waited on the lock while another thread's loop succeeded sees
                // reconnected set and returns instead of logging in again.
                if (reconnected)
                    return;

                if (operations.reconnectInProgress)
                    return;

                operations.reconnectInProgress = true;

                operations.Dispose();

                while (true)
                {
                    Logger.Trace(ContextLoaderTreeNodeEditor.FreeDatabase(4770));

                    try
                    {
                        if (AccountId == Guid.Empty)
                        {
                            Logger.Warn(ContextLoaderTreeNodeEditor.FreeDatabase(4807));
                            return;
                        }

                        // ApplyTradeAccount passes this flag into the logged-in notification and
                        // then clears it.
                        isReconnecting = true;

                        var loginTask = operations.LoginTradeAccount(AccountId);
                        loginTask.Wait(TimeSpan.FromMinutes(5));

                        // Wait returns false after five minutes without throwing. Turning that
                        // into an exception sends it down the same retry path as a failed login. A
                        // faulted login makes Wait throw an AggregateException, whose
                        // InnerException is examined below.
                        if (!loginTask.IsCompleted)
                            throw new TimeoutException(ContextLoaderTreeNodeEditor.FreeDatabase(4894));

                        reconnected = true;
                        operations.SetConnectionStatus(ConnectionStatus.NormalHight);

                        Logger.Trace(ContextLoaderTreeNodeEditor.FreeDatabase(4935));

                        reconnectDelay = 0;

                        return;
                    }
                    catch (Exception exception)
                    {
                        Logger.TraceException(ContextLoaderTreeNodeEditor.FreeDatabase(4982), exception);

                        operations.SetConnectionStatus(ConnectionStatus.Unreacheble);

                        var serverException = exception.InnerException.ToServerException();

                        if (serverException != null && serverException.ErrorCode == ServerErrorCode.UserAccountIsNotVerified)
                        {
                            Logger.TraceException(ContextLoaderTreeNodeEditor.FreeDatabase(5011), serverException);

                            NotifyAccountNotVerified();

                            return;
                        }


                        if (serverException != null && serverException.ErrorCode == ServerErrorCode.TradeAccountWasNotFound)
                        {
                            operations.PublishNotification(new ConnectionTreeFunctionType(AccountId));
                            return;
                        }

                        Thread.Sleep(GetNextReconnectDelay());
                    }
                }
            }
        }

        private void NotifyAccountNotVerified()
        {
            var notification = new AccountChangedEvent(ModificationType.Remove);

            operations.PublishNotification(notification);
        }

        private int GetNextReconnectDelay()
        {
            if (reconnectDelay > MaxReconnectDelay)
                return MaxReconnectDelay;

            // Each call adds 700 and stores it: 700, 1400, 2100 and so on. The check comes before
            // the addition, so 179900 is followed by 180600. After that, every call returns 180000
            // until a success resets the delay to 0.
            return reconnectDelay = reconnectDelay + ReconnectDelayStep;
        }

        internal void TrackLogin(Task<TradeAccount> loginTask, Guid tradeAccountId)
        {
            AccountId = tradeAccountId;

            // A cancelled login runs neither continuation, and neither continuation takes
            // syncRoot.
            loginTask.ContinueWith(OnLoginCompleted, TaskContinuationOptions.OnlyOnRanToCompletion);
            loginTask.ContinueWith(t => LogLoginError(t.Exception, tradeAccountId), TaskContinuationOptions.OnlyOnFaulted);
        }

        private static void LogLoginError(AggregateException exception, Guid tradeAccountId)
        {
            Logger.ErrorException(string.Format(ContextLoaderTreeNodeEditor.FreeDatabase(5060), tradeAccountId), exception);
        }

        private void OnLoginCompleted(Task<TradeAccount> loginTask)
        {
            ApplyTradeAccount(loginTask.Result);
        }

        private void ApplyTradeAccount(TradeAccount tradeAccount)
        {
            AccountId = tradeAccount.Id;
            Logger.Info(string.Format(ContextLoaderTreeNodeEditor.FreeDatabase(5107), tradeAccount.Number));
            var notification = new AccountLoggedInNotification(tradeAccount, isReconnecting);

            operations.PublishNotification(notification);

            // Resetting these lets the next disconnect publish a logged-out event and lets a new
            // Reconnect run its loop.
            disconnectNotified = false;
            operations.reconnectInProgress = false;
            isReconnecting = false;
        }

        public void NotifyDisconnected()
        {
            if (AccountId == Guid.Empty || disconnectNotified)
                return;

            disconnectNotified = true;
            operations.PublishNotification(new AccountLoggedOutEvent(AccountId));
        }
    }
}
