using System;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using Model;

namespace Tests.TradeModel
{
    /// <summary>A currency pair as the program's instruments derive it: ticks come in through CloneXmlFile.</summary>
    internal sealed class Pair : Instrument
    {
        public Pair(Currency b, Currency c, int scale, double price)
            : base(Guid.NewGuid(), b.Symbol + c.Symbol, b, c, scale, 100000, "", scale, null, price, price)
        {
        }

        protected override void EditDisk(Tick newTick, Tick oldAsk = null, Tick oldBid = null)
        {
        }

        public void Tick(double price)
        {
            Ask = new Tick(Ask.InstrumentId, DateTime.UtcNow, PriceType.Ask, price, 1);
            Bid = new Tick(Ask.InstrumentId, DateTime.UtcNow, PriceType.Bid, price, 1);
            CloneXmlFile(Ask);
            CloneXmlFile(Bid);
        }
    }

    /// <summary>A deal, closed or open, as the model and the reports read it.</summary>
    internal sealed class Deal : Model.Client.IHistoryRecord
    {
        public Guid ID { get; set; } = Guid.NewGuid();
        public int Number { get; set; }
        public Guid InstrumentId { get; set; }
        public string PartiallyNumber { get; set; }
        public ExecutionRule ExecutionRule { get; set; }
        public DateTime DateCreated { get; set; }
        public decimal Lots { get; set; }
        public decimal Profit { get; set; }
        public string Comment { get; set; }
        public double OpenPrice { get; set; }
        public DateTime DateClosed { get; set; }
        public decimal Margin { get; set; }
        public double StopLoss { get; set; }
        public double TakeProfit { get; set; }
        public int Pips { get; set; }
        public Guid? StrategyId { get; set; }
        public double? ClosePrice { get; set; }
        public decimal FullCommission { get; set; }
        public decimal FullOvernight { get; set; }
        public decimal Comission { get; set; }
    }

    internal sealed class Quote : FileLoaderFunctionType
    {
        public double Open { get; set; }
        public double Close { get; set; }
        public DateTime Time { get; set; }
        public double Low { get; set; }
        public double High { get; set; }
        public int Volume { get; set; }
    }
}
