using System;

namespace Model.Client
{
    /// <summary>
    /// A trailing stop of a position: its distance in pips and the ticks it was last moved at.
    /// </summary>
    public class PositionTrailingStop
    {
        public PositionTrailingStop(Guid positionId, int trailingStopPips, long ticks)
        {
            PositionId = positionId;
            TrailingStopPips = trailingStopPips;
            Ticks = ticks;
        }

        public Guid PositionId { get; private set; }

        public int TrailingStopPips { get; private set; }

        public long Ticks { get; private set; }
    }
}
