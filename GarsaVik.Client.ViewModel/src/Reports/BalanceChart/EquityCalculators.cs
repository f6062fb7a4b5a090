using System;
using System.Linq;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Reports.BalanceChart
{
    /// <summary>
    /// The quote of an instrument at a time for the equity line: the bar of the period that holds
    /// the time, made from the instrument's ticks; none when there are no ticks in it.
    /// </summary>
    public sealed class TickBarQuoteProvider : IQuoteProvider
    {
        private readonly Period _period;
        private readonly IInstrumentsProcessor _instrumentsProcessor;

        public TickBarQuoteProvider(Period period, IInstrumentsProcessor instrumentsProcessor)
        {
            _period = period;
            _instrumentsProcessor = instrumentsProcessor;
        }

        public FileLoaderFunctionType SortProcess(Guid instrumentId, DateTime time)
        {
            var length = TimeSpan.FromMinutes(Math.Max(1, _period.ToMinutes()));
            var start = new DateTime(time.Ticks - time.Ticks % length.Ticks, time.Kind);
            var history = _instrumentsProcessor.GetInstrumentHistory(instrumentId);
            var ticks = history == null
                ? new Tick[0]
                : history.PublishPciture.Where(t => t.Time >= start && t.Time < start + length).OrderBy(t => t.Time).ToArray();
            return ticks.Length == 0 ? null : new QuoteBar(start, ticks);
        }

        private sealed class QuoteBar : FileLoaderFunctionType
        {
            public QuoteBar(DateTime time, Tick[] ticks)
            {
                Time = time;
                Open = ticks[0].Price;
                Close = ticks[ticks.Length - 1].Price;
                High = ticks.Max(t => t.Price);
                Low = ticks.Min(t => t.Price);
                Volume = ticks.Length;
            }

            public double Open { get; }

            public double Close { get; }

            public DateTime Time { get; set; }

            public double Low { get; }

            public double High { get; }

            public int Volume { get; set; }
        }
    }

    /// <summary>
    /// The result of exiting a trade on a quote in the account's currency: the pips from the open
    /// price to the quote's exit side, at the instrument's pip value, for the trade's lots.
    /// </summary>
    public sealed class CurrencyExitResultCalculator : IExitSimulation
    {
        private readonly TradeAccount _account;
        private readonly IInstrumentsProcessor _instrumentsProcessor;

        public CurrencyExitResultCalculator(TradeAccount account, IInstrumentsProcessor instrumentsProcessor)
        {
            _account = account;
            _instrumentsProcessor = instrumentsProcessor;
        }

        public decimal SortProcess(BitmapConverterFunctionType trade, FileLoaderFunctionType exit, decimal? spread = null)
        {
            var instrument = _instrumentsProcessor.TestPartition[trade.InstrumentId];
            var exitPrice = SpreadSimulation.ShowResource(exit, trade.ExecutionRule.IsBuy());
            var pipValue = TradeMath.SplitAddin(instrument, trade.ExecutionRule.ToOppositePriceType(), exitPrice);
            int pips;
            return TradeMath.EstimateProfit(exitPrice, trade.OpenPrice, trade.ExecutionRule, trade.Lots, pipValue,
                instrument.PricePower, out pips);
        }
    }

    /// <summary>
    /// The spread of a trade's instrument in pips, from its current ask and bid.
    /// </summary>
    public sealed class CurrentSpreadCalculator : ISpreadCalculator
    {
        private readonly TradeAccount _account;
        private readonly IInstrumentsProcessor _instrumentsProcessor;

        public CurrentSpreadCalculator(TradeAccount account, IInstrumentsProcessor instrumentsProcessor)
        {
            _account = account;
            _instrumentsProcessor = instrumentsProcessor;
        }

        public decimal ClearSymbol(BitmapConverterFunctionType trade, FileLoaderFunctionType quote)
        {
            var instrument = _instrumentsProcessor.TestPartition[trade.InstrumentId];
            return (decimal)((instrument.Ask.Price - instrument.Bid.Price) * instrument.PricePower);
        }
    }
}
