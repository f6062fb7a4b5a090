using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Tests.ClientLoader;

namespace Tests.ViewModel
{
    /// <summary>The market service of the trade server: opens the positions asked for with the order's strategy and magic number.</summary>
    internal sealed class MarketService : IMarketService
    {
        public Exception Failure;

        public Task<ClientPosition> OpenMarketPosition(Guid instrumentId, ExecutionRule type, decimal lots, double price, int deviation, double? stopLoss,
            double? takeProfit, string comment, int? stopLossPip, int? takeProfitPip, int? magicNumber = null, Guid? strategyId = null, Guid? strategySessionId = null)
        {
            if (Failure != null)
                return Task.FromException<ClientPosition>(Failure);
            var id = Guid.NewGuid();
            var order = new PositionOrder(Guid.NewGuid(), id, type, DateTime.UtcNow, lots, price, null, deviation, comment, strategyId, strategySessionId,
                DateTime.UtcNow, lots, price, OrderState.Executed, null, default(OrderCloseReason), default(TradeServerErrorCode), null, null);
            return Task.FromResult(new ClientPosition(id, 1, Guid.Empty, instrumentId, magicNumber, 0m, 0m, new[] { order }, 0m, null));
        }

        public Task<ClientPosition> OpenPendingPosition(Guid instrumentId, ExecutionRule rule, decimal lots, double price, int deviation, DateTime? expiresAt,
            double? stopLoss, double? takeProfit, string comment, int? positionStopLossPip, int? positionTakeProfitPip, int? magicNumber = null,
            Guid? strategyId = null, Guid? strategySessionId = null) => throw new NotSupportedException();
        public Task<ClientPosition> ModifyMarketPosition(Guid positionId, double? stopLoss, double? takeProfit, string comment, Guid? strategyId = null,
            Guid? strategySessionId = null) => throw new NotSupportedException();
        public Task<ClientPosition> ModifyPendingPosition(Guid positionId, decimal lots, double price, int deviation, DateTime? expiresAt, double? stopLoss,
            double? takeProfit, string comment, Guid? strategyId = null, Guid? strategySessionId = null) => throw new NotSupportedException();
        public Task<Tuple<ClientPosition, bool>> CloseMarketPositionExContainsAny(Guid positionId, decimal lots, double price, int deviation, string comment,
            long positionTimestamp, Guid? strategyId = null, Guid? strategySessionId = null) => throw new NotSupportedException();
        public CancellableTask<ClosePositionResult[]> ClosePositions(Guid[] positionsId, PositionCloseFilter closeFilter, string comment,
            Guid? strategyId = null, Guid? strategySessionId = null) => throw new NotSupportedException();
        public Task<Tuple<ClientPosition, bool>> CancelPendingPositionExContainsAny(Guid positionId, long positionTimestamp, Guid? strategyId = null,
            Guid? strategySessionId = null) => throw new NotSupportedException();
        public Task<decimal> GetComissionForOneLot(Guid instrumentId) => throw new NotSupportedException();
        public Task<List<Tuple<Guid, DateTime, DateTime?, int>>> GetIpammHistoryStoploss(Guid instrumentId, DateTime from, DateTime to) =>
            throw new NotSupportedException();
    }

    /// <summary>The charts repository: keeps the charts' states by id.</summary>
    internal sealed class ChartStore : IChartsRepository
    {
        public readonly Dictionary<Guid, ChartState> Charts = new Dictionary<Guid, ChartState>();

        public void Update(IChart item) => Charts[item.Id] = ((IStateful<ChartState>)item).GetState();

        public Task DeleteChart(Guid chartId)
        {
            Charts.Remove(chartId);
            return Task.FromResult(0);
        }

        public Task<int> SaveChartTool(Guid chartId, IChartTool tool) => throw new NotSupportedException();
        public IChart FindChart(Guid chartId, IInstrumentsProcessor instrumentsProcessor, IBarSeriesFactory seriesFactory, IIndicatorsManager indicatorsManager) =>
            throw new NotSupportedException();
        public Task DeleteChartTool(Guid toolId) => throw new NotSupportedException();
        public void Add(IChart item) => throw new NotSupportedException();
        public void Remove(IChart item) => throw new NotSupportedException();
        public IChart FindBy(Guid key) => throw new NotSupportedException();
        public IEnumerable<IChart> FindAll() => throw new NotSupportedException();
    }

    /// <summary>
    /// The terminal's parts that programs run on, made as the MEF host makes them, logged in to an
    /// account that trades EURUSD through the market service. The programs manager is left out: its
    /// indicator infos hold a WPF image, which does not load under Mono.
    /// </summary>
    internal sealed class Terminal
    {
        public readonly DomainEventService Events = new DomainEventService();
        public readonly BarsService Bars = new BarsService();
        public readonly MarketService Market = new MarketService();
        public readonly SystemLogService Log;
        public readonly LiveInstrumentsProcessor Instruments;
        public readonly ClientTradeService TradeProcessor;
        public readonly ClientHistoryPositionProcessor History;
        public readonly ProgramDataProvider Provider;
        public readonly LiveBarSeriesFactory BarSeriesFactory;
        public readonly LiveChartsManager ChartsManager;
        public readonly ClientInstrument EurUsd;
        public readonly TradeAccount Account;

        public Terminal()
        {
            Log = new SystemLogService(Events, null);
            Instruments = new LiveInstrumentsProcessor(new QuoteService(), Bars, Events, null, null);
            TradeProcessor = new ClientTradeService(Events, new LoginService(), Log, new NoRepositories());
            History = new ClientHistoryPositionProcessor(null, Events, new PositionService(), null, null, Instruments);
            var builderTree = new BuilderTreeFunctionType(Events, Instruments, null);
            Provider = new ProgramDataProvider(Events, TradeProcessor, History, Log, builderTree, null, null, null);
            BarSeriesFactory = new LiveBarSeriesFactory(Events, Instruments, builderTree, null);
            Provider.BarSeriesFactory = BarSeriesFactory;
            new CompositionContainer().ComposeParts(BarSeriesFactory, Bars);
            ChartsManager = new LiveChartsManager(BarSeriesFactory, new ChartStore(), Instruments, builderTree, null, Events);

            var usd = new Currency(Guid.NewGuid(), "USD", true);
            EurUsd = new ClientInstrument(Guid.NewGuid(), "EURUSD", new Currency(Guid.NewGuid(), "EUR", false), usd, 5, 2, "", 5, Events,
                1.1002, 1.1);
            Account = new ClientAccount(Guid.NewGuid(), "1001", default(AccountCategory), null, 100, 50, usd, 1000m, new ClientPosition[0],
                new List<InstrumentTradeConditions> { new InstrumentTradeConditions(EurUsd.Id, 0, 0, 0, 0, 0, 0, Events, EurUsd) }, Events,
                null, Market, null, null, Log, History, false);
            Events.Publish(new AccountLoggedInNotification(Account, false));
        }

        public void Tick(DateTime time, double price) =>
            Events.Publish(EurUsd.Id, new QuotesReceivedEvent(new[] { new Tick(EurUsd.Id, time, GarsaVik.Model.MarketData.PriceType.Bid, price, 1) }));

        /// <summary>A position of the account, open or pending, of the magic number and strategy.</summary>
        public ClientPosition Position(bool pending, int? magicNumber, Guid? strategyId)
        {
            var id = Guid.NewGuid();
            var rule = pending ? ExecutionRule.BuyLimit : ExecutionRule.Buy;
            var order = new PositionOrder(Guid.NewGuid(), id, rule, DateTime.UtcNow, 1m, 1.1, null, 0, null, strategyId, null,
                pending ? (DateTime?)null : DateTime.UtcNow, 1m, 1.1, pending ? OrderState.PendingOpen : OrderState.Executed, null, default(OrderCloseReason),
                default(TradeServerErrorCode), null, null);
            var position = new ClientPosition(id, 1, Account.Id, EurUsd.Id, magicNumber, 0m, 0m, new[] { order }, 0m, null);
            Account.OpenPositions.Add(position);
            return position;
        }
    }
}
