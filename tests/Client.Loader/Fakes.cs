using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Signals;
using GarsaVik.Model.Collections;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;

namespace Tests.ClientLoader
{
    /// <summary>The login service: answers at once with what the test set, and records the accounts asked for.</summary>
    internal sealed class LoginService : IClientLoginService
    {
        public UserProfile Profile;
        public Exception Failure;
        public readonly List<Guid> AccountsAsked = new List<Guid>();

        public Task<UserProfile> LoginUserExt(string userName, string hashedPassword) =>
            Failure == null ? Task.FromResult(Profile) : Task.FromException<UserProfile>(Failure);

        public Task<TradeAccount> LoginTradeAccount(Guid accountId)
        {
            AccountsAsked.Add(accountId);
            return Task.FromResult<TradeAccount>(null);
        }

        public Task LoginUser(string userName, string hashedPassword) => throw new NotSupportedException();
        public Task LogoutUser() => throw new NotSupportedException();
        public Task<IList<UserTradeAccount>> GetAccountsForCurrentUser() => throw new NotSupportedException();
        public Task<int> GetAllSystemUsers() => throw new NotSupportedException();
        public Task<Tuple<Guid, bool>> SendErrorReport(string message, Exception exception) => throw new NotSupportedException();
        public Task SendErrorLog(string message, Exception exception) => throw new NotSupportedException();
        public Task SendFile(Guid id, string[] pathToFile) => throw new NotSupportedException();
    }

    /// <summary>The position service: the whole history the test set.</summary>
    internal sealed class PositionService : IPositionService
    {
        public ClientPosition[] Positions = new ClientPosition[0];
        public MoneyTransferLog[] Transfers = new MoneyTransferLog[0];

        public Task<Tuple<ClientPosition[], MoneyTransferLog[]>> GetClosedPositionsEx(long positionTimestamp, long transferLogTimestamp) =>
            Task.FromResult(Tuple.Create(Positions, Transfers));

        public Task<ClientPosition[]> GetActivePositions() => throw new NotSupportedException();
        public Task<ClientPosition[]> GetClosedPositions(DateTime from, DateTime till) => throw new NotSupportedException();
        public Task<ClientPosition> GetActivePosition(Guid id) => throw new NotSupportedException();
        public Task<MoneyTransferLog[]> GetMoneyTransferLog(DateTime from, DateTime till) => throw new NotSupportedException();
        public Task<ClientPosition[]> GetClosedPositions(long positionTimestamp) => throw new NotSupportedException();
        public Task<decimal> GetBalance(DateTime from) => throw new NotSupportedException();
        public Task<decimal> GetBalance() => throw new NotSupportedException();
    }

    /// <summary>The signal service: keeps the signals added, by the id it gives them.</summary>
    internal sealed class SignalService : IClientSignalService
    {
        public readonly List<Signal> Signals = new List<Signal>();

        public Task<SmsSignal> AddSmsSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice, string message, string phone)
        {
            var signal = new SmsSignal(Guid.NewGuid(), accountId, instrumentId, condition, (decimal)targetPrice, DateTime.UtcNow, message, phone);
            Signals.Add(signal);
            return Task.FromResult(signal);
        }

        public Task RemoveSignal(Guid signalId)
        {
            Signals.RemoveAll(s => s.Id == signalId);
            return Task.FromResult(0);
        }

        public Task<IEnumerable<Signal>> GetSignals() => Task.FromResult<IEnumerable<Signal>>(Signals.ToArray());

        public Task<SoundSignal> AddSoundSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice,
            SoundType signalType, int interval, int maxRepeats) => throw new NotSupportedException();

        public Task<EmailSignal> AddEmailSignal(Guid accountId, Guid instrumentId, SignalCondition condition, double targetPrice, string message,
            string email) => throw new NotSupportedException();
    }

    /// <summary>The instruments processor: the instruments the test made, and no ticks.</summary>
    internal sealed class InstrumentList : IInstrumentsProcessor
    {
        private readonly IdentityList<Instrument> list = new IdentityList<Instrument>(i => i.Id);

        public InstrumentList(params string[] names)
        {
            foreach (var name in names)
                list.Add(new ClientInstrument(Guid.NewGuid(), name, null, null, 5, 2, name, 5, null));
        }

        public IReadOnlyKeyedList<Instrument> TestPartition => list;
        public IReadOnlyKeyedList<Instrument> Instruments => list;
        public DateTime LastTickTime => DateTime.MinValue;
        public IInstrumentHistory GetInstrumentHistory(Guid instrumentId) => null;
    }

    internal sealed class NoRepositories : ConditionAttributeFunctionType
    {
        public TProvider ShowResource<TProvider, TInstrument>() where TProvider : class, PageResolverFunctionType<TInstrument> where TInstrument : class, IAggregateRoot => null;
    }

    internal static class Make
    {
        public static TradeAccount Account(IEventManager events) =>
            new ClientAccount(Guid.NewGuid(), "1001", default(AccountCategory), null, 100, 50, null, 1000m, new ClientPosition[0],
                new List<InstrumentTradeConditions>(), events, null, null, null, null, null, null, false);

        /// <summary>A closed position of the instrument and strategy.</summary>
        public static ClientPosition Position(Guid instrumentId, Guid? strategyId, DateTime closed)
        {
            var id = Guid.NewGuid();
            var order = new PositionOrder(Guid.NewGuid(), id, ExecutionRule.Buy, closed.AddHours(-1), 1m, 1.1, null, 0, null, strategyId, null,
                closed.AddHours(-1), 1m, 1.1, default(OrderState), null, default(OrderCloseReason), default(TradeServerErrorCode), null, null);
            return new ClientPosition(id, 1, Guid.Empty, instrumentId, null, 0m, 0m, new[] { order }, 0m, null) { DateClosed = closed };
        }
    }

    /// <summary>The bars service: the bars the test set, and the frames asked for.</summary>
    [Export(typeof(IBarProvider))]
    internal sealed class BarsService : IBarProvider
    {
        public Task<IList<Bar>> Answer;
        public readonly List<DateFrame> Asked = new List<DateFrame>();

        public Task<IList<Bar>> GetBarsPackByPeriod(Guid instrumentId, Period period, PriceType priceType, IEnumerable<DateFrame> rangePeriods)
        {
            Asked.AddRange(rangePeriods);
            return Answer;
        }

        public Task<IReadOnlyDictionary<Guid, Bar>> GetBuildingBars(Guid[] instrumentId, Period period, PriceType priceType) =>
            Task.FromResult<IReadOnlyDictionary<Guid, Bar>>(new Dictionary<Guid, Bar>());

        public Task<IList<Bar>> GetBars(Guid instrumentId, Period period, PriceType priceType, IEnumerable<DateTimeRange> rangeDateTimes) =>
            throw new NotSupportedException();
        public Task<Bar> GetBuildingBar(Guid instrumentId, Period period, PriceType priceType) => throw new NotSupportedException();
        public Task<BarChange[]> GetBarChanges(long timestamp, PriceType priceType) => throw new NotSupportedException();
    }

    /// <summary>The quote service: records the instruments subscribed to.</summary>
    internal sealed class QuoteService : IQuoteService
    {
        public readonly List<Guid> Subscribed = new List<Guid>();
        public IEnumerable<Guid> ActiveInstruments => Subscribed;

        public Task Subscribe(Guid[] instrumentId)
        {
            Subscribed.AddRange(instrumentId);
            return Task.FromResult(0);
        }

        public Task Unsubscribe(Guid[] instrumentId) => throw new NotSupportedException();
    }
}
