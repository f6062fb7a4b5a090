using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    /// <summary>
    /// Account trade conditions
    /// </summary>
    [DataContract]
    public class AccountTradeConditionsDTO
    {
        /// <summary>
        /// Member Order values fix the wire sequence and Name values fix the wire keys, so a peer
        /// reading this contract depends on both and they must not be renumbered or renamed.
        /// </summary>
        public AccountTradeConditionsDTO()
        {

        }

        /// <summary>
        /// Minimal lot
        /// </summary>
        [DataMember(Name = "minLot", Order = 1)]
        public decimal MinLot { get; set; }

        /// <summary>
        /// Maximum lot
        /// </summary>
        [DataMember(Name = "maxLot", Order = 2)]
        public decimal MaxLot { get; set; }

        /// <summary>
        /// Lot step
        /// </summary>
        [DataMember(Name = "lotStep", Order = 3)]
        public decimal LotStep { get; set; }

        /// <summary>
        /// Freeze level
        /// </summary>
        [DataMember(Name = "freezeLevel", Order = 4)]
        public int FreezeLevel { get; set; }

        /// <summary>
        /// Margin call level
        /// </summary>
        [DataMember(Name = "marginCallLevel", Order = 5)]
        public int MarginCallLevel { get; set; }

        /// <summary>
        /// Stop out level
        /// </summary>
        [DataMember(Name = "stopOutLevel", Order = 6)]
        public int StopOutLevel { get; set; }

        /// <summary>
        /// Maximum count of pending orders
        /// </summary>
        [DataMember(Name = "maxPendingOrders", Order = 7)]
        public int MaxPendingOrders { get; set; }

        /// <summary>
        /// Maximum count of open positions
        /// </summary>
        [DataMember(Name = "maxOpenPositions", Order = 8)]
        public int MaxOpenPositions { get; set; }

        /// <summary>
        /// Account autotrading state
        /// </summary>
        [DataMember(Name = "autotradingState", Order = 9)]
        public bool AutotradingState { get; set; }

        /// <summary>
        /// Закрытие позиций в пятницу с
        /// </summary>
        [DataMember(Name = "fridayMarginTime", Order = 10)]
        public TimeSpan FridayMarginTime { get; set; }

        /// <summary>
        /// Открытие позиций в понедельник с
        /// </summary>
        [DataMember(Name = "mondayMarginTime", Order = 11)]
        public TimeSpan MondayMarginTime { get; set; }

        /// <summary>
        /// max count of manual requests
        /// </summary>
        [DataMember(Name = "MaxManualRequestCount", Order = 12)]
        public int MaxManualRequestCount { get; set; }

        /// <summary>
        /// max count of auto requests
        /// </summary>
        [DataMember(Name = "MaxAutoRequestCount", Order = 13)]
        public int MaxAutoRequestCount { get; set; }
    }
}
