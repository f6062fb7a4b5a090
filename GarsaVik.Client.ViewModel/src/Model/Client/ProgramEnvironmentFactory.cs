using System;
using System.Threading;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using Client.ProgramSettings;

namespace Model.Client
{
    /// <summary>
    /// Makes the environment a program runs in: for the tester's preview, for a test or an
    /// optimization run, and for program management.
    /// </summary>
    internal static class ProgramEnvironmentFactory
    {
        /// <summary>
        /// The bars before the start that a test's series take, as many as the optimizer asks for.
        /// </summary>
        internal const int HistoryDepth = 500;

        /// <summary>
        /// The tester's preview: the history before the start, loaded at once, with no run.
        /// </summary>
        internal static IProgramEnvironment CreatePreviewEnvironment(Guid instrumentId, Period period, DateTime from, DateTime to,
            IInstrumentsProcessor instrumentsProcessor, IIndicatorsManager indicatorsManager, IClientTradeProcessor tradeProcessor,
            IUserManager userProcessor, ITesterRepository repository, IProgramSettings programSettings, bool isAsk)
        {
            var environment = CreateTestEnvironment(instrumentId, period, from, to, to, 0, false, PositionTradeFilter.All, ModelingType.None, 0, false, false,
                new[] { period }, instrumentsProcessor, indicatorsManager, tradeProcessor, userProcessor, repository, null, programSettings, HistoryDepth,
                isAsk, null, ExecutionMode.Tester);
            environment.Quotes.Subscribe(new[] { instrumentId });
            return environment;
        }

        /// <summary>
        /// The environment of a test or an optimization run: the tester's quotes of the range through
        /// the terminal's bars service (the market service of the account logged in to serves the
        /// bars too), its series and chart, an account of its own with the balance, and the data
        /// provider that hands them to the programs.
        /// </summary>
        internal static IProgramEnvironment CreateTestEnvironment(Guid instrumentId, Period period, DateTime from, DateTime to, DateTime testTo,
            decimal balance, bool isOptimization, PositionTradeFilter positionTradeFilter, ModelingType modelingType, int spread,
            bool isDynamicSpread, bool isRealSpread, Period[] periods, IInstrumentsProcessor instrumentsProcessor,
            IIndicatorsManager indicatorsManager, IClientTradeProcessor tradeProcessor, IUserManager userProcessor,
            ITesterRepository repository, Action doEvents, IProgramSettings programSettings, int historyDepth, bool isAsk,
            Action onStopped, ExecutionMode executionMode)
        {
            var live = tradeProcessor.Current;
            var instrument = instrumentsProcessor.TestPartition[instrumentId];
            var eventManager = new GarsaVik.Client.ViewModel.DomainEventAggregator();
            var uiEventManager = new TesterUiEventManager(SynchronizationContext.Current);
            var systemLog = new SystemLogService(uiEventManager, SynchronizationContext.Current);
            var quotes = new TesterQuotes((IBarProvider)live.MarketService, instrument, instrumentId, period, from, to, historyDepth, modelingType,
                spread, isDynamicSpread, isRealSpread);
            var barSeriesFactory = new TesterBarSeriesFactory(quotes, eventManager, instrumentsProcessor);
            var history = new TesterHistory(from, balance, instrumentsProcessor);
            var market = new TesterMarket(eventManager, instrumentsProcessor, history, positionTradeFilter, live.MarketService);
            var testerProcessor = new TesterTradeProcessor(tradeProcessor, new TesterAccount(live, balance, eventManager, market, systemLog, history));
            var controller = new TesterExecutionController(quotes, barSeriesFactory, market, eventManager, instrumentId, from, testTo, onStopped);
            var chart = new GarsaVik.Model.Client.Chart.ChartInfo(new ChartState
            {
                Id = Guid.NewGuid(),
                InstrumentId = instrumentId,
                PeriodType = period.Type,
                PeriodCount = period.Count,
                PriceType = isAsk ? PriceType.Ask : PriceType.Bid,
                Name = instrument == null ? null : instrument.Name
            }, eventManager, instrumentsProcessor, barSeriesFactory, indicatorsManager);
            var dataProvider = new ProgramDataProvider(eventManager, testerProcessor, history, systemLog, instrumentsProcessor, controller.GetServerTime,
                barSeriesFactory, executionMode);
            return new ProgramEnvironment(instrumentId, period, chart, chart.BarSeries, controller, dataProvider, quotes, testerProcessor, history, systemLog,
                eventManager, uiEventManager, instrumentsProcessor, new TesterChartsManager(chart));
        }

        internal static IProgramEnvironment CreateLiveEnvironment(Guid instrumentId, Period period, IEventManager eventManager,
            IInstrumentsProcessor instrumentsProcessor, IClientTradeProcessor tradeProcessor, IClientHistoryPositionProcessor historyProcessor,
            GarsaVik.Model.Client.Chart.IBarSeriesFactory barSeriesFactory, ISystemLog systemLog,
            IChartsManager chartsManager, IUserManager userProcessor, IBinariesRepository repository,
            IProgramSettings programSettings)
        {
            var chart = chartsManager.NewChart(Guid.Empty);
            chart.SetInstrument(instrumentId, period, GarsaVik.Model.MarketData.PriceType.Bid);
            var dataProvider = new ProgramDataProvider(eventManager, tradeProcessor, historyProcessor, systemLog, instrumentsProcessor,
                () => userProcessor.GetServerTime(), barSeriesFactory, ExecutionMode.BarEnd);
            return new ProgramEnvironment(instrumentId, period, chart, chart.BarSeries, new LiveExecutionController(eventManager), dataProvider, null,
                tradeProcessor, historyProcessor, systemLog, eventManager, eventManager, instrumentsProcessor, chartsManager);
        }
    }
}
