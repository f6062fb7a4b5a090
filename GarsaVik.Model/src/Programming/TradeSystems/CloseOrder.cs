/*
 * Immutable, serializable record of one close against a position: the position id, the lot closed,
 * the time, the price and the resulting profit, all fixed at construction.
 */
using System;

namespace GarsaVik.Model.Programming.TradeSystems
{
    [Serializable]
    public sealed class CloseOrder
    {
        public CloseOrder(Guid positionId, decimal lot, DateTime time, double price, decimal profit)
        {
            Profit = profit;
            PositionId = positionId;
            Lot = lot;
            Time = time;
            Price = price;
        }


        public Guid PositionId { get; private set; }

        public decimal Lot { get; private set; }

        public DateTime Time { get; private set; }

        public double Price { get; private set; }

        public decimal Profit { get; private set; }
    }
}
