using System;
using GarsaVik.Model.Client.Trade;

namespace Model.Client
{
    /// <summary>
    /// A closed position (or one part of it) as the history shows it: a copy of the position with
    /// its own comment, part number, result and lots.
    /// </summary>
    public sealed class HistoryPositionRecord : ClientPosition
    {
        public HistoryPositionRecord(ClientPosition position)
            : base(position)
        {
            Model = position;
        }

        /// <summary>
        /// The number of the part of a partially closed position, from 1; null for a whole one.
        /// </summary>
        public int? PNumber { get; set; }

        /// <summary>
        /// The time of the deal that closed the position, null while it has none.
        /// </summary>
        public DateTime? LoadOptions => State == PositionState.Opened ? (DateTime?)null : DateClosed;

        public override string PartiallyNumber => PNumber?.ToString();

        /// <summary>
        /// The position this record was made from.
        /// </summary>
        public ClientPosition Model { get; }
    }
}
