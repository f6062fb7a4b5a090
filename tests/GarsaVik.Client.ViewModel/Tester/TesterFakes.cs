using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Collections;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;

namespace Tests.ViewModel.Tester
{
    /// <summary>
    /// The terminal a test runs in: one EUR/USD instrument (4 digits, 100000 a lot, so a point of a
    /// lot is worth 10 USD), an account logged in to whose market service also serves the bars the
    /// test made (bid bars; the ask bars are 3 points above).
    /// </summary>
    internal sealed class Terminal : IInstrumentsProcessor, IClientTradeProcessor, IBarProvider, IMarketService
    {
        public static readonly DateTime Monday = new DateTime(2024, 1, 8, 10, 0, 0);
        private readonly IdentityList<Instrument> instruments = new IdentityList<Instrument>(i => i.Id);
        public readonly List<Bar> Bars = new List<Bar>();

        public Terminal()
        {
            var usd = new Currency(Guid.NewGuid(), "USD", true);
            var instrument = new ClientInstrument(Guid.NewGuid(), "EURUSD", new Currency(Guid.NewGuid(), "EUR", false), usd, 4,
                100000, "EURUSD", 4, null);
            instrument.UpdateStub(new[] { instrument }, usd.Id);
            instruments.Add(instrument);
            Current = new ClientAccount(Guid.NewGuid(), "1001", default(AccountCategory), null, 100, 50, usd, 500m,
                new ClientPosition[0], new List<InstrumentTradeConditions>(), new DomainEventService(), null, this, null, null, null, null,
                false);
        }

        public Guid InstrumentId => instruments[0].Id;

        /// <summary>M1 bars from 09:58 of a Monday: open, high, low, close in points above 1.1000.</summary>
        public Terminal WithBars(params int[][] bars)
        {
            for (var i = 0; i < bars.Length; i++)
                Bars.Add(new Bar(Monday.AddMinutes(i - 2), P(bars[i][0]), P(bars[i][3]), P(bars[i][1]), P(bars[i][2]), 4));
            return this;
        }

        public static double P(int points) => Math.Round(1.1 + points / 10000.0, 4);

        /// <summary>The environment of a test from 10:00 to the end of the bars.</summary>
        public IProgramEnvironment Environment(ModelingType modeling = ModelingType.None, int spread = 2, bool isRealSpread = false,
            PositionTradeFilter filter = PositionTradeFilter.All, ExecutionMode mode = ExecutionMode.Tester)
        {
            return ProgramEnvironmentFactory.CreateTestEnvironment(InstrumentId, Period.M1, Monday, Monday.AddMinutes(Bars.Count - 2),
                Monday.AddMinutes(Bars.Count - 2), 10000m, mode == ExecutionMode.Optimization, filter, modeling, spread, false, isRealSpread,
                new[] { Period.M1 }, this, null, this, null, null, null, null, 2, false, null, mode);
        }

        public IReadOnlyKeyedList<Instrument> TestPartition => instruments;
        public IReadOnlyKeyedList<Instrument> Instruments => instruments;
        public DateTime LastTickTime => DateTime.MinValue;
        public IInstrumentHistory GetInstrumentHistory(Guid instrumentId) => null;

        public TradeAccount Current { get; }
        public bool HasCurrentAccount => true;
        public bool IsLoggedIn => true;
        public bool IsConnected => true;
        public bool QuoteEditor => false;
        public bool IsIPammAccount => false;
        public IUserSettingsRepository UserSettings => null;
        public Task<TradeAccount> LoginToTradeAccount(Guid accountId) => Task.FromResult(Current);

        public Task<IList<Bar>> GetBarsPackByPeriod(Guid instrumentId, Period period, PriceType priceType, IEnumerable<DateFrame> rangePeriods)
        {
            var shift = priceType == PriceType.Ask ? 0.0003 : 0;
            return Task.FromResult<IList<Bar>>(Bars.Select(b => new Bar(b.Time, b.Open + shift, b.Close + shift, b.High + shift, b.Low + shift, 4)).ToList());
        }

        public Task<List<Tuple<Guid, DateTime, DateTime?, int>>> GetIpammHistoryStoploss(Guid instrumentId, DateTime from, DateTime to) =>
            Task.FromResult(new List<Tuple<Guid, DateTime, DateTime?, int>>());

        public Task<IList<Bar>> GetBars(Guid instrumentId, Period period, PriceType priceType, IEnumerable<DateTimeRange> rangeDateTimes) => throw new NotSupportedException();
        public Task<Bar> GetBuildingBar(Guid instrumentId, Period period, PriceType priceType) => throw new NotSupportedException();
        public Task<IReadOnlyDictionary<Guid, Bar>> GetBuildingBars(Guid[] instrumentId, Period period, PriceType priceType) => throw new NotSupportedException();
        public Task<BarChange[]> GetBarChanges(long timestamp, PriceType priceType) => throw new NotSupportedException();
        public Task<ClientPosition> OpenMarketPosition(Guid instrumentId, ExecutionRule type, decimal lots, double price, int deviation, double? stopLoss,
            double? takeProfit, string comment, int? stopLossPip, int? takeProfitPip, int? magicNumber = null, Guid? strategyId = null, Guid? strategySessionId = null) => throw new NotSupportedException();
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
    }
}
