/*
 * Holds an order's request and execution data as an abstract value object. It records what was
 * asked (lots, price, deviation, expiry) and what was executed (time, lots, price). It also keeps
 * state, close reason, error code and money results. The constructor sets every value once, and
 * the protected setters let only derived types change them afterwards.
 */
using System;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Trade;

namespace Model
{
    public abstract class OrderDetails : IValueObject
    {
        /// <summary>
        /// Copies each argument into its property as given, with no checks; the type argument
        /// becomes ExecutionRule, and the nullable execution and money arguments are stored as null
        /// when not supplied.
        /// </summary>
        protected OrderDetails(
            Guid id,
            Guid positionId,
            ExecutionRule type,
            DateTime created,
            decimal askedLots,
            double askedPrice,
            DateTime? expiresAt,
            int deviation,
            string comment,
            Guid? strategyId,
            Guid? strategySessionId,
            DateTime? dateExecuted,
            decimal? executionLots,
            double? executionPrice,
            OrderState state,
            decimal? comission,
            OrderCloseReason closeReason,
            TradeServerErrorCode errorCode,
            decimal? swap,
            decimal? tradeResult)
        {
            Id = id;
            PositionId = positionId;
            ExecutionRule = type;
            Created = created;
            AskedLots = askedLots;
            AskedPrice = askedPrice;
            ExpiresAt = expiresAt;
            Deviation = deviation;
            Comment = comment;
            StrategyId = strategyId;
            StrategySessionId = strategySessionId;
            DateExecuted = dateExecuted;
            ExecutionLots = executionLots;
            ExecutionPrice = executionPrice;
            State = state;
            Comission = comission;
            CloseReason = closeReason;
            ErrorCode = errorCode;
            Swap = swap;
            TradeResult = tradeResult;
        }

        /// <summary>
        /// Unique identificator (GUID)
        /// </summary>
        public Guid Id { get; protected set; }

        /// <summary>
        /// Identifier of order related position
        /// </summary>
        public Guid PositionId { get; protected set; }

        public ExecutionRule ExecutionRule { get; protected set; }

        public DateTime Created { get; protected set; }

        public decimal AskedLots { get; protected set; }

        /// <summary>
        /// Prices are held as double, while lots and money amounts are decimal.
        /// </summary>
        public double AskedPrice { get; protected set; }

        public DateTime? ExpiresAt { get; protected set; }

        public int Deviation { get; protected set; }

        public string Comment { get; protected set; }

        public Guid? StrategyId { get; protected set; }

        public Guid? StrategySessionId { get; protected set; }

        public DateTime? DateExecuted { get; protected set; }

        /// <summary>
        /// Virtual, so derived orders can change how executed lots are reported; the constructor's
        /// assignment goes through an override if one exists.
        /// </summary>
        public virtual decimal? ExecutionLots { get; protected set; }

        public double? ExecutionPrice { get; protected set; }
        
        public OrderState State { get; protected set; }

        public decimal? Comission { get; protected set; }

        public OrderCloseReason CloseReason { get; protected set; }

        public TradeServerErrorCode ErrorCode { get; protected set; }

        public decimal? Swap { get; protected set; }

        public decimal? TradeResult { get; protected set; }
    }
}
