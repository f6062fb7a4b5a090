/*
 * Presents the login, signal, bar, quote, market and position services as one MEF-exported object.
 * Each service method except SendErrorLog goes through RunServiceCall, where failures are logged,
 * turned into ServerException and may change the connection status. The constructor builds the
 * login, bars and trade proxies from settings, wraps them in LoginFlow, BarProvider and TradeFlow,
 * and passes itself to TradeConnectionKeeper, ServerNotificationPublisher and QuotesPingMonitor so
 * they can report back through it. Quotes start flowing only after LoginFlow raises
 * SessionIdChanged; RebuildQuotesProxy then wires a new quotes proxy and resubscribes. Quote
 * batches and status changes are posted to the captured SynchronizationContext before they reach
 * the event manager, and reconnectInProgress is the state shared between the rebuild path and the
 * error handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using GarsaVik.Client.Infrastructure.Errors;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.Signals;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using GarsaVik.PP.Infrastructure.External.Contracts;
using Model;
using Model.Client;
using NLog;
using Proxy.Api.Bars;
using Proxy.Api.Common;
using Proxy.Api.Factory;
using Proxy.Api.Helpers;
using Proxy.Api.Login;
using Proxy.Api.Ouotes;
using Client.Infrastructure;
using Client.ProgramSettings;
using ErrorCode = Proxy.Api.Common.ErrorCode;
using ErrorStatus = Proxy.Api.Ouotes.Enum.ErrorStatus;
using Quote = Proxy.Api.Ouotes.DTO.Quote;

namespace GarsaVik.Client.Infrastructure
{
    /// <summary>
    /// Operations adapter and Proxies proxy
    /// </summary>
    [Export(typeof(IClientLoginService))]
    [Export(typeof(IClientSignalService))]
    [Export(typeof(IBarProvider))]
    [Export(typeof(IMarketService))]
    [Export(typeof(IQuoteService))]
    [Export(typeof(IPositionService))]
    public sealed class OperationsDecorator
        : IDisposable, IClientLoginService, IClientSignalService, IBarProvider, IQuoteService, IMarketService,
        IPositionService
    {
        private readonly IEventManager eventManager;
        private readonly ConditionAttributeFunctionType handlerInitialized;
        private readonly ILoginService loginService;
        private readonly IBarsService barsService;
        private readonly ITradeService tradeService;
        /// <summary>
        /// Set by RebuildQuotesProxy and read by HandleServiceException and OnQuotesProxyError,
        /// which run on task or proxy callback threads; volatile makes each read see the latest
        /// write instead of a cached value.
        /// </summary>
        internal volatile bool reconnectInProgress;
        private readonly LoginFlow loginFlow;
        private readonly IClientSignalService signalService;
        private readonly IBarProvider barProvider;
        private readonly QuoteSubscriptionService quoteSubscriptions;
        private readonly IMarketService marketService;
        private readonly IPositionService positionService;
        private readonly SynchronizationContext synchronizationContext;
        private readonly IProgramSettings settings;
        /// <summary>
        /// Last status handed to PublishNotification; SetConnectionStatus compares against it so a
        /// repeated status is published only once.
        /// </summary>
        private ConnectionStatus currentConnectionStatus;
        private readonly TradeConnectionKeeper tradeConnectionKeeper;
        private readonly ServerNotificationPublisher notificationPublisher;
        private readonly QuotesPingMonitor pingMonitor;
        private IClientHistoryPositionProcessor historyPositionProcessor;
        private readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// A single creator is shared by every proxy built here and is also given to LoginFlow;
        /// OnQuotesErrorStatus reads its SessionId when a full proxy forces a rebuild.
        /// </summary>
        private readonly ProxyWrapperCreator proxyWrapperCreator = new ProxyWrapperCreator();

        /// <summary>
        /// Filled in by MEF composition through the private setter, after the importing constructor
        /// has run, so it is not available inside the constructor.
        /// </summary>
        [Import]
        internal IClientHistoryPositionProcessor ClientHistoryPositionProcessor
        {
            get { return historyPositionProcessor; }
            private set { historyPositionProcessor = value; }
        }

        #region ctor

        /// <summary>
        /// Only domainEventManager and context are checked for null; the other arguments are used
        /// as given, and programSettings is dereferenced immediately when the proxies are built.
        /// </summary>
        public OperationsDecorator(IEventManager domainEventManager, ConditionAttributeFunctionType repositoryFactory, ISystemLog systemLog,
            SynchronizationContext context, IProgramSettings programSettings)
        {
            if (domainEventManager == null)
                throw new ArgumentNullException("eventBus");
            if (context == null)
                throw new ArgumentNullException("syncContext");

            eventManager = domainEventManager;
            handlerInitialized = repositoryFactory;
	        synchronizationContext = context;
	        settings = programSettings;

            // Any failure while creating the three service proxies or the initial quotes proxy is
            // rethrown as CreateProxyException with the original as its inner exception, so
            // construction stops before any flow object exists.
            try
            {
                loginService = proxyWrapperCreator.GetInstance<ILoginService>(settings.LoginServiceAddressPort, PackageProviderTreeNodeEditor.versionList);
                barsService = proxyWrapperCreator.GetInstance<IBarsService>(settings.BarsServiceAddressPort, PackageProviderTreeNodeEditor.versionList);
                tradeService = proxyWrapperCreator.GetInstance<ITradeService>(settings.TradeServiceAddressPort, PackageProviderTreeNodeEditor.versionList);
                // This first quotes proxy is created without Init and without event handlers.
                // Quotes only start flowing once RebuildQuotesProxy replaces it with a fully wired proxy.
                quoteSubscriptions = new QuoteSubscriptionService
                {
                    QuotesProxy = proxyWrapperCreator.GetInstance<IOuotesProxyOperations>(settings.QuotesServiceAddressPort, settings.PingIntervalSec)
                };
            }
            catch (Exception e)
            {
                throw new CreateProxyException(e);
            }
            // The value returned by handlerInitialized.ShowResource is passed only to LoginFlow.
            var bookmarkSet = handlerInitialized.ShowResource<IClientTradeAccountRepository, ClientAccount>();
            // The sender targets ErrorLogServerAddressPort and goes to LoginFlow, which is what
            // SendErrorLog forwards to.
            var errorLogSender = new ErrorLogSender(programSettings.ErrorLogServerAddressPort);

            
            // LoginFlow receives this decorator, which lets it call back into the gateway's public
            // members.
            var flow = new LoginFlow(loginService, tradeService, proxyWrapperCreator, domainEventManager, systemLog, bookmarkSet, 
                                                        this, errorLogSender);

            // One LoginFlow instance serves as both the login service and the signal service, so
            // both sets of calls share its state.
            loginFlow = flow;
            signalService = flow;
            // Whenever the login flow raises SessionIdChanged with a session id, a new quotes proxy is
            // built and wired up.
            flow.SessionIdChanged += RebuildQuotesProxy;

            // The bars proxy is used only through this BarProvider.
            var group = new BarProvider(barsService);

            barProvider = group;

            // One TradeFlow serves both marketService and positionService, so the disposal of
            // marketService in Dispose covers position calls as well.
            var tradeFlow = new TradeFlow(tradeService, domainEventManager);

            marketService = tradeFlow;
            positionService = tradeFlow;

            // The alert handler needs tradeConnectionKeeper, so tradeConnectionKeeper must be created first. Both receive
            // this gateway so they can report status changes back through it.
            tradeConnectionKeeper = new TradeConnectionKeeper(this);
            // SplitAddin on this publisher is the handler attached to every quotes proxy's
            // NewAlert event and also receives event-bus notifications in copy windows.
            notificationPublisher = new ServerNotificationPublisher(tradeConnectionKeeper, this);
            // The monitor gets its proxy later, when RebuildQuotesProxy assigns
            // pingMonitor.ShowResource.
            pingMonitor = new QuotesPingMonitor(this);
        }

        /// <summary>
        /// REQ-2.0-9 - Mind Node: "Connecting to Server Leads to Creating Remote Handle and Remote proxy for Server 
        ///                        and 
        ///                        Getting Listener for Remote Events from Server" 
        /// </summary>
        private void RebuildQuotesProxy(Guid versionList)
        {
            try
            {
                // While this flag is set, HandleServiceException and OnQuotesProxyError do not mark the connection as
                // Disconnected. Errors raised during a rebuild therefore do not trigger a second
                // reconnect. The finally block clears the flag even if building the proxy throws.
                reconnectInProgress = true;

                // The rebuild goes ahead only when this helper, given the session id and
                // Guid.Empty, returns true; otherwise the current proxy stays in place and the
                // finally block still clears the flag.
                if (DriveSettingsTreeNodeEditor.FreeComponent(versionList, Guid.Empty))
                {
                    // A new proxy is created for every call rather than reusing the current one.
                    // The old proxy's handlers are detached and it is disposed once the new one is stored.
                    var quotesProxy = proxyWrapperCreator.GetInstance<IOuotesProxyOperations>(settings.QuotesServiceAddressPort, settings.PingIntervalSec);
                    // Init receives the session id before any handler is attached, so no event
                    // from the new proxy reaches the handlers before it is initialised.
                    quotesProxy.Init(versionList);
                    quotesProxy.NewAlert += notificationPublisher.SplitAddin;
                    // In a copy window only NewAlert is wired; quote batches, error statuses,
                    // transport errors and ping monitoring are left to the main window, and
                    // notifications arrive through the event bus instead.
                    if (!MultiWindowSettings.Current.IsCopy)
                    {
                        quotesProxy.NewQuotes += OnNewQuotes;
                        quotesProxy.NewErrorStatus += OnQuotesErrorStatus;
                        quotesProxy.Error += OnQuotesProxyError;
                        pingMonitor.ShowResource = quotesProxy;
                    }
                    else
                    {
                        // OnEventBusNotification is passed to the event manager for
                        // QuotesNotificationEvent on each rebuild in a copy window.
                        eventManager.ShowPane<QuotesNotificationEvent>(OnEventBusNotification);
                    }
                    // The new proxy is stored before the old one is detached, so the Subscribe
                    // call below works on the new proxy.
                    var oldProxy = quoteSubscriptions.QuotesProxy;
                    quoteSubscriptions.QuotesProxy = quotesProxy;
                    // The ReferenceEquals check keeps a proxy from being detached and disposed
                    // when the creator hands back the same instance that is already stored.
                    if (oldProxy != null && !ReferenceEquals(oldProxy, quotesProxy))
                    {
                        oldProxy.NewQuotes -= OnNewQuotes;
                        oldProxy.NewErrorStatus -= OnQuotesErrorStatus;
                        oldProxy.Error -= OnQuotesProxyError;
                        oldProxy.NewAlert -= notificationPublisher.SplitAddin;
                        oldProxy.Dispose();
                    }
                    // The instruments the old proxy carried are subscribed again on the new one.
                    Subscribe(new Guid[0]);
                }
            }
            finally
            {
                // Clearing the flag in finally means a throw from GetInstance, Init or the
                // resubscribe cannot leave error handling permanently suppressed.
                reconnectInProgress = false;
            }
        }

        #endregion

        /// <summary>
        /// Copy windows receive alerts this way instead of from NewAlert; the DTO is converted by a
        /// helper, and a null result is dropped without reaching the publisher.
        /// </summary>
        private void OnEventBusNotification(QuotesNotificationEvent versionList)
        {
            var notification = FunctionContextTreeNodeEditor.FreeComponent(versionList.NotificationDTO);
            if (notification != null)
                notificationPublisher.SplitAddin(notification);
        }

        /// <summary>
        /// REQ-2.0-10.4 - Mind Node: "Calling Service for requesting OuotesProxy robot".
        /// REQ-2.0-10.4.4 - Mind Node: "Calling Bars robot for Connection Status change".
        /// </summary>
        /// <param name="connectionStatus">Operations.Connection status</param>
        internal void SetConnectionStatus(ConnectionStatus connectionStatus)
        {
            // Equal statuses are ignored; for example, two Disconnected reports in a row from
            // OnQuotesProxyError and HandleServiceException publish a single
            // ConnectionStatusChanged.
            if (currentConnectionStatus == connectionStatus)
                return;

            // The event is posted before the field is updated, so currentConnectionStatus holds
            // the new value by the time the posted delegate runs.
            PublishNotification(new ConnectionStatusChanged(connectionStatus));
            currentConnectionStatus = connectionStatus;
        }

        /// <summary>
        /// REQ-2.0-10.4.2 - Mind Node: "Calling Service for requesting OuotesProxy robot".
        /// REQ-2.0-10.4.4 - Mind Node: "Calling Bars robot for Close Status change".
        /// </summary>
        /// <param name="message">Operations.Closed message</param>
        internal void PublishNotification<THandler>(THandler message) where THandler : class, IAccountChannelMessage
        {
            // Null messages are dropped. The handler runs on the captured synchronization context,
            // and tradeConnectionKeeper.AccountId is read when the posted delegate runs, not when it is posted.
            if (message != null)
            if (synchronizationContext != null && tradeConnectionKeeper != null)
                synchronizationContext.Post(state => eventManager.SearchStream(tradeConnectionKeeper.AccountId, message), null);
        }

        /// <summary>
        /// REQ-2.0-9.3 - Mind Node: "Connecting to Server Leads to Creating Remote Handle and Remote proxy for Server 
        ///                        and 
        ///                        Getting Listener for Remote Events from Server" .
        /// </summary>
        private void HandleServiceException(Exception e)
        {
            // Always ends by throwing a ServerException wrapping e, so callers of RunServiceCall
            // never get a result from a faulted call.
            logger.TraceException("Bars exception.", e);

            // During a proxy rebuild the status is left alone; see RebuildQuotesProxy.
            if (!reconnectInProgress)
                SetConnectionStatus(ConnectionStatus.Disconnected);

            // A null result from this helper means no web exception could be taken from e, and the
            // code falls through to ServerErrorCode.Unknown at the end.
            var webEx = ControlContextTreeNodeEditor.FreeComponent(e);
            if (webEx != null)
            {
                // An empty or whitespace message gives nothing to parse, so it is reported as
                // UnableToProcessRequest.
                if (string.IsNullOrWhiteSpace(webEx.Message))
                {
                    logger.Error("Server exception was thrown but message is empty");
                    throw new ServerException("Error while handling server response", ServerErrorCode.UnableToProcessRequest, e);
                }

                Error error;
                try
                {
                    // The message text must be the JSON form of Error; anything that fails
                    // deserialization also becomes UnableToProcessRequest.
                    error = Serializer<Error>.DeserializeJson(webEx.Message);
                }
                catch (SerializationException)
                {
                    logger.Error("Server exception can not be deserialized from Json server response");
                    throw new ServerException("Error while handling server response", ServerErrorCode.UnableToProcessRequest, e);
                }

                var code = error.ErrorCode;

                logger.Trace("Botd.Server code {0}", (int)code);

                // simplest way to handle Authorization is handling Transport-level exception here
                if (code == ErrorCode.Unauthorized)
                {
                    Task.Factory.StartNew(tradeConnectionKeeper.Reconnect);
                }

                // This branch sets Disconnected even while reconnectInProgress is true, unlike the
                // check at the top of the method.
                if (code == ErrorCode.AuthenticationNotAllowed)
                {
                    SetConnectionStatus(ConnectionStatus.Disconnected);
                }

                logger.Trace("Botd handling.Server code {0}", (int)code);

                // The service code is cast numerically to ServerErrorCode, so each ErrorCode value
                // maps to the ServerErrorCode with the same number.
                throw new ServerException("Error while handling server response", (ServerErrorCode)code, e);
            }

            logger.Trace("Botd.Server response doesn't contain error");
            // Reached when no web exception was found, so the server never supplied an error code.
            throw new ServerException("Error while handling server response", ServerErrorCode.Unknown, e);
        }

        /// <summary>
        /// REQ-2.0-9.16.2 - Mind Node: "Communication between Client and Server Fails because of OuotesProxy Error aborting"
        /// REQ-2.0-9.16.3 - Mind Node: "Communication between Client and Server Fails because of Timeout expires"
        /// </summary>
        /// <param name="e">Operations.Operations exception</param>
        private void OnQuotesProxyError(Exception e)
        {
            // Raised by the quotes proxy itself, so this runs on whatever thread the proxy uses
            // for its Error event.
            logger.TraceException("OuotesProxy error", e);
            if (!reconnectInProgress)
            {
                SetConnectionStatus(ConnectionStatus.Disconnected);
                // Reconnect runs synchronously here on the event thread, whereas the Unauthorized
                // path in HandleServiceException starts it on a separate task.
                tradeConnectionKeeper.Reconnect();
            }
        }

        private void OnQuotesErrorStatus(ErrorStatus errorStatus)
        {
            // None and BadData are ignored; any other unlisted value throws
            // ArgumentOutOfRangeException on the thread that raised NewErrorStatus.
            switch (errorStatus)
            {
                case ErrorStatus.None:
                    break;
                case ErrorStatus.BadData:
                    break;
                case ErrorStatus.InvalidInstrument:
                    // Published through PublishNotification, so it is delivered on the
                    // synchronization context under the account id held by tradeConnectionKeeper.
                    PublishNotification(new InvalidInstrumentEvent());
                    break;
                case ErrorStatus.ProxyFull:
                    // The proxy is rebuilt with the creator's current session id, or Guid.Empty
                    // when there is none, in which case the helper check inside RebuildQuotesProxy
                    // decides whether a rebuild happens.
                    RebuildQuotesProxy(proxyWrapperCreator.SessionId ?? Guid.Empty);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("errorStatus");
            }
        }

        /// <summary>
        /// REQ-2.0-73 - Mind Node: "Server Dispatches Quotes
        /// 1. comming from MT5,
        /// 2. comming from QuoteGenerator"
        /// </summary>
        /// <param name="quotes">Quotes</param>
        /// <remarks>Separate Task recommended becouse of editor initialisation</remarks>
        private void OnNewQuotes(IList<Quote> quotes)
        {
            // REQ-2.0-83 - Client Polls Quotes from MT5 for Individual Requested Instruments
            var quoteEvents = QuoteDtoExtensions.ToTicks(quotes).GroupBy(GetInstrumentId);

            // Copy windows never attach this handler in RebuildQuotesProxy, so this check only
            // matters if a proxy wired for the main window raises quotes after the window became a
            // copy.
            if (!MultiWindowSettings.Current.IsCopy)
            {
                // GroupBy is deferred, so the grouping runs when the posted delegate enumerates
                // it; for example, three ticks for instrument A and one for B give two
                // QuotesReceivedEvent messages, one with three ticks sent under key A and one with
                // one tick under key B.
                synchronizationContext.Post(state =>
                {
                    foreach (var item in quoteEvents)
                    {
                        var msg = new QuotesReceivedEvent(item.ToArray());
                        eventManager.SearchStream(item.Key, msg);
                    }
                }, null);
            }
        }

        #region Proxy

        /// <summary>
        /// REQ-2.0-9.13 - Mind Node: "Connection to OuotesProxy Fails because of Wrong Client Version"
        /// REQ-2.0-9.14 - Mind Node: "Connection to OuotesProxy Fails because of Server-Side Problem" 
        /// </summary>
        /// <param name="versionList">Current task</param>
        /// <typeparam name="TResult">Transition type</typeparam>
        /// <returns>Task's Transition</returns>
        private Task<TResult> RunServiceCall<TResult>(Task<TResult> versionList)
        {
            // Frame 1 is the public method that called this wrapper, so the trace shows which
            // service call was made.
            StackTrace stackTrace = new StackTrace();

            // Get calling method name
            var name = stackTrace.GetFrame(1)
                                 .GetMethod()
                                 .Name;
            logger.Trace("Summoned from '{0}'", name);

            // The inner task is started with RunSynchronously inside the delegate, so services
            // must hand back tasks that have not been started; a task that is already running
            // would make RunSynchronously throw InvalidOperationException.
            return TaskContinuations.SortProcess<TResult>(Task.Factory, () =>
            {
                versionList.RunSynchronously();

                if (versionList.Exception != null)
                {
                    // Task.Exception is an AggregateException, so its first inner exception is the
                    // real service failure. HandleServiceException always throws, so Result is never read
                    // for a faulted task.
                    HandleServiceException(versionList.Exception.InnerException);
                }
                // Reached only when the inner task did not fault, because HandleServiceException
                // always throws.
                return versionList.Result;
            });
        }

        /// <summary>
        /// REQ-2.0-9.13 - Mind Node: "Connection to OuotesProxy Fails because of Wrong Client Version"
        /// REQ-2.0-9.14 - Mind Node: "Connection to OuotesProxy Fails because of Server-Side Problem" 
        /// </summary>
        /// <param name="versionList">Current task</param>
        /// <returns>Task's Transition</returns>
        private Task RunServiceCall(Task versionList)
        {
            // Same error path as the generic version without a result and without the caller
            // trace.
            return TaskContinuations.SortProcess(Task.Factory, () =>
            {
                versionList.RunSynchronously();

                if (versionList.Exception != null)
                {
                    HandleServiceException(versionList.Exception.InnerException);
                }
            });
        }

        /// <summary>
        /// REQ-2.0-9.13 - Mind Node: "Connection to OuotesProxy Fails because of Wrong Client Version"
        /// REQ-2.0-9.14 - Mind Node: "Connection to OuotesProxy Fails because of Server-Side Problem" 
        /// </summary>
        /// <param name="versionList">Current task</param>
        /// <typeparam name="TResult">Transition type</typeparam>
        /// <returns>Task's Transition</returns>
        private CancellableTask<TResult> RunServiceCall<TResult>(CancellableTask<TResult> versionList)
        {
            // Cancellable variant used by ClosePositions, the only method here returning a
            // CancellableTask.
            StackTrace stackTrace = new StackTrace();

            // Get calling method name
            var name = stackTrace.GetFrame(1)
                                 .GetMethod()
                                 .Name;
            logger.Trace("Summoned from '{0}'", name);

            // The first delegate runs and checks the inner task as in the other overloads; the
            // second forwards to versionList.FreeDatabase.
            return CancellableTaskFactoryExtensions.FreeComponent<TResult>(Task.Factory, () =>
            {
                versionList.RunSynchronously();

                if (versionList.Exception != null)
                {
                    HandleServiceException(versionList.Exception.InnerException);
                }
                return versionList.Result;
            }, () => versionList.FreeDatabase());
        }

        #endregion

        public Task<UserProfile> LoginUserExt(string userName, string hashedPassword)
        {
            // Login calls pass through RunServiceCall, so a server failure here can mark the
            // connection Disconnected or start a reconnect.
            return RunServiceCall(loginFlow.LoginUserExt(userName, hashedPassword));
        }

        public Task LoginUser(string userName, string hashedPassword)
        {
            return RunServiceCall(loginFlow.LoginUser(userName, hashedPassword));
        }

        public Task LogoutUser()
        {
            return RunServiceCall(loginFlow.LogoutUser());
        }

        public Task<IList<UserTradeAccount>> GetAccountsForCurrentUser()
        {
            return RunServiceCall(loginFlow.GetAccountsForCurrentUser());
        }

        public Task<TradeAccount> LoginTradeAccount(Guid accountId)
        {
            // tradeConnectionKeeper receives the wrapped task, so it sees failures after HandleServiceException has
            // already translated them.
            Task<TradeAccount> task = RunServiceCall(loginFlow.LoginTradeAccount(accountId));
            tradeConnectionKeeper.TrackLogin(task, accountId);
            return task;
        }

        public Task<int> GetAllSystemUsers()
        {
            return RunServiceCall(loginFlow.GetAllSystemUsers());
        }

        public Task<Tuple<Guid, bool>> SendErrorReport(string message, Exception exception)
        {
            return RunServiceCall(loginFlow.SendErrorReport(message, exception));
        }

        public Task SendErrorLog(string message, Exception exception)
        {
            // Returned without RunServiceCall, so a failure while sending an error log is neither
            // translated into ServerException nor able to change the connection status.
            return loginFlow.SendErrorLog(message, exception);
        }

        public Task SendFile(Guid id, string[] pathToFile)
        {
            return RunServiceCall(loginFlow.SendFile(id, pathToFile));
        }

        public Task<SoundSignal> AddSoundSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice,
            SoundType signalType, int interval, int maxRepeats)
        {
            return RunServiceCall(signalService.AddSoundSignal(accountId, instrumentId, condition, targetPrice, signalType, interval, maxRepeats));
        }

        public Task<SmsSignal> AddSmsSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice, string message, string phone)
        {
            return RunServiceCall(signalService.AddSmsSignal(accountId, instrumentId, condition, targetPrice, message, phone));
        }

        public Task<EmailSignal> AddEmailSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice
            , string message, string email)
        {
            return RunServiceCall(signalService.AddEmailSignal(accountId, instrumentId, condition, targetPrice, message, email));
        }

        public Task RemoveSignal(Guid signalId)
        {
            return RunServiceCall(signalService.RemoveSignal(signalId));
        }

        public Task<IEnumerable<Signal>> GetSignals()
        {
            return RunServiceCall(signalService.GetSignals());
        }

        public Task<IList<Bar>> GetBars(Guid instrumentId, Period period, PriceType priceType, IEnumerable<PackageListFunctionType> rangeDateTimes)
        {
            return RunServiceCall(barProvider.GetBars(instrumentId, period, priceType, rangeDateTimes));
        }

        public Task<Bar> GetBuildingBar(Guid instrumentId, Period period, PriceType priceType)
        {
            return RunServiceCall(barProvider.GetBuildingBar(instrumentId, period, priceType));
        }

        public Task<IReadOnlyDictionary<Guid, Bar>> GetBuildingBars(Guid[] instrumentId, Period period, PriceType priceType)
        {
            return RunServiceCall(barProvider.GetBuildingBars(instrumentId, period, priceType));
        }

        public Task<BarChange[]> GetBarChanges(long timestamp, PriceType priceType)
        {
            return RunServiceCall(barProvider.GetBarChanges(timestamp, priceType));
        }

        public Task<IList<Bar>> GetBarsPackByPeriod(Guid instrumentId, Period period, PriceType priceType, IEnumerable<DateFrame> rangePeriods)
        {
            return RunServiceCall(barProvider.GetBarsPackByPeriod(instrumentId, period, priceType, rangePeriods));
        }

        public IEnumerable<Guid> ActiveInstruments
        {
            // Read straight from quoteSubscriptions, so it reflects the state held alongside
            // whichever quotes proxy is currently stored.
            get { return quoteSubscriptions.ActiveInstruments; }
        }

        public Task Subscribe(Guid[] instrumentId)
        {
            // Subscribe and Unsubscribe act through quoteSubscriptions, whose QuotesProxy is
            // replaced on each RebuildQuotesProxy; until the first rebuild it holds the
            // uninitialised proxy from the constructor.
            return RunServiceCall(quoteSubscriptions.Subscribe(instrumentId));
        }

        public Task Unsubscribe(Guid[] instrumentId)
        {
            return RunServiceCall(quoteSubscriptions.Unsubscribe(instrumentId));
        }

        public Task<ClientPosition> OpenMarketPosition(Guid instrumentId, ExecutionRule type, decimal lots, double price,
            int deviation, double? stopLoss, double? takeProfit, string comment, int? stopLossPip, int? takeProfitPip, int? magicNumber = null, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            // Trade calls pass every argument through unchanged; only failure handling is added by
            // RunServiceCall.
            return RunServiceCall(marketService.OpenMarketPosition(instrumentId, type, lots, price, deviation, stopLoss, takeProfit, comment, stopLossPip,
                takeProfitPip, magicNumber, strategyId,strategySessionId));
        }

        public Task<ClientPosition> OpenPendingPosition(Guid instrumentId, ExecutionRule rule, decimal lots, double price, int deviation,
            DateTime? expiresAt, double? stopLoss, double? takeProfit, string comment, int? positionStopLossPip, int? positionTakeProfitPip, int? magicNumber = null, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            return RunServiceCall(marketService.OpenPendingPosition(instrumentId, rule, lots, price, deviation, expiresAt, stopLoss, takeProfit, comment,
                positionStopLossPip, positionTakeProfitPip, magicNumber, strategyId,strategySessionId));
        }

        public Task<ClientPosition> ModifyMarketPosition(Guid positionId, double? stopLoss, double? takeProfit, string comment, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            return RunServiceCall(marketService.ModifyMarketPosition(positionId, stopLoss, takeProfit, comment, strategyId, strategySessionId));
        }

        public Task<ClientPosition> ModifyPendingPosition(Guid positionId, decimal lots, double price, int deviation, DateTime? expiresAt,
            double? stopLoss, double? takeProfit, string comment, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            return RunServiceCall(marketService.ModifyPendingPosition(positionId, lots, price, deviation, expiresAt, stopLoss, takeProfit, comment, strategyId, strategySessionId));
        }

        public Task<Tuple<ClientPosition, bool>> CloseMarketPositionExContainsAny(Guid positionId, decimal lots, double price,
            int deviation, string comment, long positionTimestamp, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            return RunServiceCall(marketService.CloseMarketPositionExContainsAny(positionId, lots, price, deviation, comment, positionTimestamp, strategyId, strategySessionId));
        }

        public CancellableTask<ClosePositionResult[]> ClosePositions(Guid[] positionsId, PositionCloseFilter closeFilter, string comment, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            // Goes through the CancellableTask overload of RunServiceCall, so the returned task
            // keeps the cancel path through FreeDatabase.
            return RunServiceCall(marketService.ClosePositions(positionsId, closeFilter, comment, strategyId, strategySessionId));
        }

        public Task<Tuple<ClientPosition, bool>> CancelPendingPositionExContainsAny(Guid positionId, long positionTimestamp, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            return RunServiceCall(marketService.CancelPendingPositionExContainsAny(positionId, positionTimestamp, strategyId, strategySessionId));
        }

        public Task<decimal> GetComissionForOneLot(Guid instrumentId)
        {
            return RunServiceCall(marketService.GetComissionForOneLot(instrumentId));
        }

        public Task<List<Tuple<Guid, System.DateTime, System.DateTime?, int>>> GetIpammHistoryStoploss(Guid instrumentId, System.DateTime from, System.DateTime to)
        {
            return RunServiceCall(marketService.GetIpammHistoryStoploss(instrumentId, from, to));
        }

        public Task<ClientPosition[]> GetActivePositions()
        {
            return RunServiceCall(positionService.GetActivePositions());
        }

        public Task<ClientPosition[]> GetClosedPositions(System.DateTime from, System.DateTime till)
        {
            return RunServiceCall(positionService.GetClosedPositions(from, till));
        }

        public Task<ClientPosition> GetActivePosition(Guid id)
        {
            return RunServiceCall(positionService.GetActivePosition(id));
        }

        public Task<MoneyTransferLog[]> GetMoneyTransferLog(System.DateTime from, System.DateTime till)
        {
            return RunServiceCall(positionService.GetMoneyTransferLog(from, till));
        }

        public Task<Tuple<ClientPosition[], MoneyTransferLog[]>> GetClosedPositionsEx(long positionTimestamp, long transferLogTimestamp)
        {
            return RunServiceCall(positionService.GetClosedPositionsEx(positionTimestamp, transferLogTimestamp));
        }

        public Task<ClientPosition[]> GetClosedPositions(long positionTimestamp)
        {
            return RunServiceCall(positionService.GetClosedPositions(positionTimestamp));
        }

        public Task<decimal> GetBalance(DateTime @from)
        {
            return RunServiceCall(positionService.GetBalance(from));
        }

        public Task<decimal> GetBalance()
        {
            return RunServiceCall(positionService.GetBalance());
        }

        public void Dispose()
        {
            // marketService is passed to a helper and whatever it returns is disposed; a null
            // result skips this step and the rest of Dispose still runs.
            var imageService = ToolbarSerializerTreeNodeEditor.FreeComponent(marketService);
            if (imageService != null)
                imageService.Dispose();

            // Without a quotes proxy there is nothing more to release, and pingMonitor and
            // tradeConnectionKeeper are left untouched.
            if (quoteSubscriptions == null) return;
            if (quoteSubscriptions.QuotesProxy == null) return;
            // Handlers are detached before disposal so no event from the disposed proxy reaches
            // this object afterwards.
            quoteSubscriptions.QuotesProxy.NewQuotes -= OnNewQuotes;
            quoteSubscriptions.QuotesProxy.NewErrorStatus -= OnQuotesErrorStatus;
            quoteSubscriptions.QuotesProxy.Error -= OnQuotesProxyError;
            quoteSubscriptions.QuotesProxy.NewAlert -= notificationPublisher.SplitAddin;
            // The ping monitor is disposed before the proxy it was given in RebuildQuotesProxy.
            pingMonitor.Dispose();
            quoteSubscriptions.QuotesProxy.Dispose();
            // The keeper is notified last, after the quotes proxy has been released.
            tradeConnectionKeeper.NotifyDisconnected();
        }

        /// <summary>
        /// Key selector for the GroupBy in OnNewQuotes, so each QuotesReceivedEvent holds ticks of
        /// a single instrument.
        /// </summary>
        private static Guid GetInstrumentId(Tick versionList)
        {
            return versionList.InstrumentId;
        }
    }
}
