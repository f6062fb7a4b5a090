namespace Client.Contracts
{
    using System;
    using GarsaVik.Model.Trade;

    public sealed class ChartPositionInfo
    {
        public ChartPositionInfo()
        {
        }

        public Guid PositionId { get; set; }

        public Guid? StrategyId { get; set; }

        public int Id { get; set; }

        public string Kind { get; set; }

        public decimal Volume { get; set; }

        public ExecutionRule ExecutionRule { get; set; }

        public double OpenPrice { get; set; }

        public double ClosePrice { get; set; }

        public double StopLoss { get; set; }

        public double TakeProfit { get; set; }

        public DateTime OpenTime { get; set; }

        public DateTime CloseTime { get; set; }

        public int Pips { get; set; }

        public decimal Profit { get; set; }

        public string NumberVisual { get; set; }
    }
}
