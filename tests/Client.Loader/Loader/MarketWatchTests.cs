using System;
using System.Collections.Generic;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Xunit;

namespace Tests.ClientLoader
{
    /// <summary>The market watch's prices as the instruments processor hands on the quote service's ticks (parts 008, 016, 011).</summary>
    public class MarketWatchTests
    {
        [Fact]
        public void AQuoteMovesTheInstrumentsBidAndAskInTheMarketWatch()
        {
            var events = new DomainEventService();
            var processor = new LiveInstrumentsProcessor(new QuoteService(), new BarsService(), events, null, null);
            var marketWatch = new InstrumentsVm(processor, events, new FactoryMarketVm(events));
            var usd = new Currency(Guid.NewGuid(), "USD", true);
            var eurusd = new ClientInstrument(Guid.NewGuid(), "EURUSD", new Currency(Guid.NewGuid(), "EUR", false), usd, 5, 2, "", 5, events);
            var account = new ClientAccount(Guid.NewGuid(), "1001", default(AccountCategory), null, 100, 50, usd, 0m, new ClientPosition[0],
                new List<InstrumentTradeConditions> { new InstrumentTradeConditions(eurusd.Id, 0, 0, 0, 0, 0, 0, events, eurusd) }, events,
                null, null, null, null, null, null, false);
            events.Publish(new AccountLoggedInEvent(account, false));

            // The quote service publishes each instrument's ticks on the instrument's channel.
            var now = DateTime.UtcNow;
            events.Publish(eurusd.Id, new QuotesReceivedEvent(new[]
            {
                new Tick(eurusd.Id, now, PriceType.Bid, 1.2, 1), new Tick(eurusd.Id, now, PriceType.Ask, 1.3, 1)
            }));

            var instrument = marketWatch.GetInstrumentVm(eurusd.Id);
            Assert.Equal(new[] { 1.2, 1.3 }, new[] { instrument.Bid, instrument.Ask });
            // The profits are worked from the new prices: a lot of EURUSD in a USD account is worth its size times the price.
            Assert.Equal(new[] { 2.4m, 2.6m }, new[] { eurusd.Profits[PriceType.Bid], eurusd.Profits[PriceType.Ask] });
        }
    }
}
