using System;

namespace Model.Client
{
    /// <summary>
    /// A position's line was moved on a chart: IsStopLoss is true for the stop loss, false for the
    /// take profit and null for the open price of a pending order, which moves by Shift.
    /// </summary>
    public sealed class PositionLineMovedEvent : DomainEvent
    {
        public PositionLineMovedEvent(Guid positionId, double price, double shift, bool? isStopLoss, bool isAts)
        {
            PositionId = positionId;
            Price = price;
            Shift = shift;
            IsStopLoss = isStopLoss;
            IsAts = isAts;
        }

        public Guid PositionId { get; private set; }

        public double Price { get; private set; }

        public double Shift { get; private set; }

        public bool? IsStopLoss { get; private set; }

        public bool IsAts { get; private set; }
    }
}
