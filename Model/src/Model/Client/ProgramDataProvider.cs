using System;
using Client.ProgramSettings;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.TradeSystems;

namespace Model.Client
{
    /// <summary>
    /// The program data provider: what a program takes from its host, made from the host's services
    /// (the trade account logged in to and its trading, the position history, the instruments, the
    /// server's time, the bar series, the system log and the login state). The MEF host makes the one
    /// the programs manager makes its indicators on; a trade system's environment makes its own, as
    /// its trading carries the trade system's id. Compiled by part 011, beside the runtime it is made of.
    /// </summary>
    public sealed class ProgramDataProvider : IProgramDataProvider, IDisposable
    {
        private readonly IClientTradeProcessor tradeProcessor;
        private readonly ProgramTrade trade;
        private readonly ProgramConnection connection;

        public ProgramDataProvider(IEventManager eventManager, IClientTradeProcessor tradeProcessor, IClientHistoryPositionProcessor historyProcessor,
            ISystemLog systemLog, BuilderTreeFunctionType builderTree, IUserManager userManager, MethodOptionsFunctionType<ProgramBinary> binaries,
            IProgramSettings programSettings)
            : this(eventManager, tradeProcessor, historyProcessor, systemLog, builderTree.InstrumentsProcessor, () => userManager.GetServerTime(), null, ExecutionMode.BarEnd)
        {
        }

        /// <summary>
        /// A provider on the parts given: the trade processor's account and the history are traded
        /// and read, position changes are heard on the event manager, Print goes into the system log.
        /// </summary>
        public ProgramDataProvider(IEventManager eventManager, IClientTradeProcessor tradeProcessor, IClientHistoryPositionProcessor historyProcessor,
            ISystemLog systemLog, IInstrumentsProcessor instrumentsProcessor, Func<DateTime> serverTime, IBarSeriesFactory barSeriesFactory,
            ExecutionMode executionMode)
        {
            this.tradeProcessor = tradeProcessor;
            trade = new ProgramTrade(eventManager, tradeProcessor, historyProcessor);
            connection = new ProgramConnection(eventManager, tradeProcessor);
            Account = new ProgramAccount(tradeProcessor);
            Instrumnents = new ProgramInstruments(instrumentsProcessor);
            TimeProvider = new ProgramClock(serverTime);
            LogProvider = new ProgramLog(systemLog);
            BarSeriesFactory = barSeriesFactory;
            ExecutionMode = executionMode;
        }

        public IAccount Account { get; }

        public IInstrumentCollection Instrumnents { get; }

        public ITimeProvider TimeProvider { get; }

        /// <summary>
        /// Set by the host once it has made the bar-series factory, which takes the programs manager.
        /// </summary>
        public IBarSeriesFactory BarSeriesFactory { get; set; }

        public ILogProvider LogProvider { get; }

        public ExecutionMode ExecutionMode { get; }

        public AppDomain MainAppDomain => AppDomain.CurrentDomain;

        public ITrade TradeProvider => trade;

        public IConnectionProvider ConnectionProvider => connection;

        public bool IsSelectedTradeAccount => tradeProcessor.HasCurrentAccount;

        /// <summary>
        /// The trading and the login state stop hearing the event manager.
        /// </summary>
        public void Dispose()
        {
            trade.Dispose();
            connection.Dispose();
        }
    }
}
