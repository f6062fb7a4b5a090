/*
 * Serializable trailing stop for a position and an account, with an Int32 pips value and an Int64
 * ticks value.
 */
using System;

namespace GarsaVik.Client.DataLayer.DTO {
    [Serializable]
    internal sealed class TrailingStopDTO {
        public Guid PositionId { get; set; }
        public Guid AccountId { get; set; }
        public Int32 Pips { get; set; }
        public Int64 Ticks { get; set; }
    }
}
