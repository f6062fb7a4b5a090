/*
 * Serializable order and position records. PositionDTO nests OrderDTO objects in Orders, while
 * each OrderDTO also carries its own PositionId Guid. Money amounts are decimal and prices are
 * double. ExpiresAt, StrategyId, DateExecuted, ExecutionLots, ExecutionPrice, Swap and TradeResult
 * are nullable.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GarsaVik.Client.DataLayer.DTO
{
    [Serializable]
    internal sealed class OrderDTO
    {
        public Guid Id { get; set; }

        public Guid PositionId { get; set; }

        /// <summary>
        /// ExecutionRule, State, CloseReason and ErrorCode are plain ints, so any value round-trips
        /// with no range check.
        /// </summary>
        public int ExecutionRule { get; set; }

        public DateTime Created { get; set; }

        public decimal AskedLots { get; set; }

        public Double AskedPrice { get; set; }

        public DateTime? ExpiresAt { get; set; }

        public int Deviation { get; set; }

        public String Comment { get; set; }

        public Guid? StrategyId { get; set; }

        public Guid? StrategySessionId { get; set; }

        public DateTime? DateExecuted { get; set; }

        public decimal? ExecutionLots { get; set; }

        public double? ExecutionPrice { get; set; }

        public int State { get; set; }

        public decimal? Comission { get; set; }

        public int CloseReason { get; set; }

        public int ErrorCode { get; set; }

        public decimal? Swap { get; set; }

        public decimal? TradeResult { get; set; }
    }

    [Serializable]
    internal sealed class PositionDTO
    {
        public Guid Id { get; set; }

        public int Number { get; set; }

        public Guid AccountId { get; set; }

        public Decimal Comission { get; set; }

        public Decimal OverNight { get; set; }

        public int? MagicNumber { get; set; }

        public Decimal Margin { get; set; }

        public Guid InstrumentId { get; set; }

        public long? Timestamp { get; set; }

        /// <summary>
        /// Orders is declared as an interface, so the record serializes only when the list's
        /// runtime type is itself serializable.
        /// </summary>
        public IList<OrderDTO> Orders { get; set; }
    }
}
