using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Collections;
using GarsaVik.Model.MarketData;

namespace Model.Client
{
    /// <summary>
    /// The instruments processor and the server time: the instruments of the trade account logged
    /// in to, their quotes subscribed to and kept as tick histories, the time of the last tick and
    /// the start of a new trading day.
    /// </summary>
    [Export(typeof(IInstrumentsProcessor))]
    [Export(typeof(IServerTime))]
    public sealed class LiveInstrumentsProcessor : IInstrumentsProcessor, IServerTime
    {
        /// <summary>
        /// Ticks kept per instrument.
        /// </summary>
        private const int HistoryLength = 1000;

        private readonly IQuoteService quoteService;
        private readonly IBarProvider barsService;
        private readonly IEventManager eventManager;
        private readonly IdentityList<Instrument> instruments = new IdentityList<Instrument>(i => i.Id);
        private readonly Dictionary<Guid, InstrumentHistory> histories = new Dictionary<Guid, InstrumentHistory>();

        public LiveInstrumentsProcessor(IQuoteService quoteService, IBarProvider barsService, IEventManager eventManager,
            ConditionAttributeFunctionType repositoryFactory, IClientTradeProcessor tradeProcessor)
        {
            this.quoteService = quoteService;
            this.barsService = barsService;
            this.eventManager = eventManager;
            eventManager.Subscribe<AccountLoggedInEvent>(OnAccountLoggedIn);
            eventManager.Subscribe<QuotesReceivedEvent>(OnQuotes);
        }

        public IReadOnlyKeyedList<Instrument> TestPartition => instruments;

        public IReadOnlyKeyedList<Instrument> Instruments => instruments;

        public DateTime LastTickTime { get; private set; }

        public event EventHandler NewDay;

        /// <summary>
        /// Null for an instrument the processor does not hold.
        /// </summary>
        public IInstrumentHistory GetInstrumentHistory(Guid instrumentId)
        {
            InstrumentHistory history;
            lock (histories)
                return histories.TryGetValue(instrumentId, out history) ? history : null;
        }

        /// <summary>
        /// The account's instruments replace the ones held; their quotes are subscribed to and the
        /// bars being built are loaded for their day's high and low.
        /// </summary>
        private void OnAccountLoggedIn(AccountLoggedInEvent message)
        {
            var account = message.Account;
            var loaded = account.TestPartition.Values.ToArray();
            foreach (var instrument in loaded)
            {
                try
                {
                    instrument.UpdateStub(loaded, account.Currency.Id);
                }
                catch (ArgumentException)
                {
                    // The instrument stays in the list, marked invalid.
                }
            }

            var removed = instruments.Where(i => !account.TestPartition.ContainsKey(i.Id)).ToArray();
            instruments.Clear();
            lock (histories)
            {
                histories.Clear();
                foreach (var instrument in loaded)
                {
                    instruments.Add(instrument);
                    histories[instrument.Id] = new InstrumentHistory(instrument);
                }
            }

            if (removed.Length > 0)
                eventManager.Publish(new InstrumentsRemovedEvent(removed));
            eventManager.Publish(new InstrumentsAddedEvent(loaded));

            var ids = loaded.Select(i => i.Id).ToArray();
            quoteService.Subscribe(ids);
            barsService.GetBuildingBars(ids, new Period(PeriodType.Day), PriceType.Bid)
                .FreeDatabase(t => eventManager.Publish(new AllBuildingBarsLoadedEvent(t.Result.ToDictionary(b => b.Key, b => (IBar)b.Value))));
        }

        /// <summary>
        /// Each tick goes into its instrument's history and quote and is announced as a bid/ask change
        /// on the instrument's channel; a tick of a later date than the last one starts a new day.
        /// </summary>
        private void OnQuotes(QuotesReceivedEvent message)
        {
            foreach (var tick in message.rootCaption)
            {
                InstrumentHistory history;
                lock (histories)
                {
                    if (!histories.TryGetValue(tick.InstrumentId, out history))
                        continue;
                    history.Add(tick);
                }

                var previous = LastTickTime;
                if (tick.Time > previous)
                    LastTickTime = tick.Time;
                history.Instrument.UpdateQuote(tick);
                eventManager.Publish(tick.InstrumentId, new QuoteChangedEvent<Instrument>(history.Instrument, tick));
                if (previous != DateTime.MinValue && tick.Time.Date > previous.Date)
                    NewDay?.Invoke(this, EventArgs.Empty);
            }
        }

        private sealed class InstrumentHistory : IInstrumentHistory
        {
            private readonly Queue<Tick> ticks = new Queue<Tick>();

            public InstrumentHistory(Instrument instrument)
            {
                Instrument = instrument;
            }

            public Instrument Instrument { get; }

            public IEnumerable<Tick> PublishPciture
            {
                get
                {
                    lock (ticks)
                        return ticks.ToArray();
                }
            }

            public void Add(Tick tick)
            {
                lock (ticks)
                {
                    ticks.Enqueue(tick);
                    if (ticks.Count > HistoryLength)
                        ticks.Dequeue();
                }
            }

            /// <summary>
            /// The history stays with the processor, which holds it for the instrument's lifetime.
            /// </summary>
            public void Dispose()
            {
            }
        }
    }
}
