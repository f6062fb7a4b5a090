/*
 * Carries a request to close several positions at once, with an optional comment, optional
 * strategy and strategy-session ids, a filter on which positions to close and a transaction id,
 * serialized under the camel-case member names in the given order.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    [DataContract]
    public class ClosePositionsInputDTO
    {
        public ClosePositionsInputDTO()
        {
            
        }

        /// <summary>
        /// Идентификаторы позиций
        /// </summary>
        [DataMember(Name = "positionIds", Order = 1)]
        public Guid [] PositionIds { get; set; }

        /// <summary>
        /// Коммент
        /// </summary>
        [DataMember(Name = "comment", Order = 2)]
        public string Comment { get; set; }

        /// <summary>
        /// Идентификатор стратегии
        /// </summary>
        [DataMember(Name = "strategyId", Order = 3)]
        public Guid? StrategyId { get; set; }

        /// <summary>
        /// Идентификатор сессии стратегии
        /// </summary>
        [DataMember(Name = "strategySessionId", Order = 4)]
        public Guid? StrategySessionId { get; set; }

        ///<summary>
        /// Type of positions
        ///</summary>
        [DataMember(Name = "positionsType", Order = 5)]
        public PositionsType TypeOfPositions { get; set; }

        /// <summary>
        /// Id of transaction
        /// </summary>
        [DataMember(Name = "transactionId", Order = 6)]
        public Guid TransactionId { get; set; }
        
        /// <summary>
        /// Each member is its own bit, so values combine with a bitwise or; for example Pending |
        /// AllNegative is 0x001 + 0x004 = 5. A default TypeOfPositions is 0, which matches no named
        /// member.
        /// </summary>
        [Flags]
        public enum PositionsType
        {
            Pending = 0x001,
            AllPositive = 0x002,
            AllNegative = 0x004
        }
    }
}
