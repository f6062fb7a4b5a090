using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Xunit;

namespace Tests.ClientLoader
{
    /// <summary>The instruments processor and server time that the MEF host makes (part 008).</summary>
    public class InstrumentsTests
    {
        [Fact]
        public void InstrumentsOfTheAccountAreSubscribedAndTheirTicksKeptAcrossANewDay()
        {
            var events = new DomainEventService();
            var quotes = new QuoteService();
            var processor = new LiveInstrumentsProcessor(quotes, new BarsService(), events, null, null);
            var usd = new Currency(Guid.NewGuid(), "USD", true);
            var eurusd = new ClientInstrument(Guid.NewGuid(), "EURUSD", new Currency(Guid.NewGuid(), "EUR", false), usd, 5, 2, "", 5, events);
            var account = new ClientAccount(Guid.NewGuid(), "1001", default(AccountCategory), null, 100, 50, usd, 0m, new ClientPosition[0],
                new List<InstrumentTradeConditions> { new InstrumentTradeConditions(eurusd.Id, 0, 0, 0, 0, 0, 0, events, eurusd) }, events,
                null, null, null, null, null, null, false);
            InstrumentsAddedEvent added = null;
            events.Subscribe<InstrumentsAddedEvent>(m => added = m);
            var newDays = 0;
            processor.NewDay += (sender, e) => newDays++;

            events.Publish(new AccountLoggedInEvent(account, false));
            Assert.Same(eurusd, processor.Instruments[eurusd.Id]);
            Assert.Equal(new[] { eurusd.Id }, quotes.Subscribed);
            Assert.Same(eurusd, added.Instrumments.Single());

            var evening = new DateTime(2024, 1, 1, 23, 59, 0);
            events.Publish(eurusd.Id, new QuotesReceivedEvent(new[] { new Tick(eurusd.Id, evening, PriceType.Bid, 1.1, 1) }));
            Assert.Equal(0, newDays);
            events.Publish(eurusd.Id, new QuotesReceivedEvent(new[] { new Tick(eurusd.Id, evening.AddMinutes(2), PriceType.Bid, 1.2, 1) }));
            Assert.Equal(1, newDays);
            Assert.Equal(evening.AddMinutes(2), processor.LastTickTime);
            Assert.Equal(new[] { 1.1, 1.2 }, processor.GetInstrumentHistory(eurusd.Id).PublishPciture.Select(t => t.Price));
            Assert.Null(processor.GetInstrumentHistory(Guid.NewGuid()));
        }
    }
}
