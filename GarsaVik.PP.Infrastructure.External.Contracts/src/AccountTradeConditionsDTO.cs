/*
 * Carries account-level trading limits as a data contract: lot bounds and step, freeze,
 * margin-call and stop-out levels, caps on pending orders and open positions, the autotrading flag
 * and Friday/Monday margin times. Each member sets an explicit wire name and order, so renaming a
 * C# property leaves the serialized form unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    [DataContract]
    public class AccountTradeConditionsDTO
    {
        [DataMember(Order = 1, Name = "minLot")]
        public decimal MinLot { get; set; }

        [DataMember(Order = 2, Name = "maxLot")]
        public decimal MaxLot { get; set; }

        [DataMember(Order = 3, Name = "lotStep")]
        public decimal LotStep { get; set; }

        [DataMember(Order = 4, Name = "freezeLevel")]
        public int FreezeLevel { get; set; }

        [DataMember(Order = 5, Name = "marginCallLevel")]
        public int MarginCallLevel { get; set; }

        [DataMember(Order = 6, Name = "stopOutLevel")]
        public int StopOutLevel { get; set; }

        [DataMember(Order = 7, Name = "maxPendingOrders")]
        public int MaxPendingOrders { get; set; }

        [DataMember(Order = 8, Name = "maxOpenPositions")]
        public int MaxOpenPositions { get; set; }

        [DataMember(Order = 9, Name = "autotradingState")]
        public bool AutotradingState { get; set; }

        [DataMember(Order = 10, Name = "fridayMarginTime")]
        public TimeSpan FridayMarginTime { get; set; }

        [DataMember(Order = 11, Name = "mondayMarginTime")]
        public TimeSpan MondayMarginTime { get; set; }

        /// <summary>
        /// Unlike the camelCase wire names above, these two start with a capital letter, and
        /// clients must match that casing because data contract member names are case-sensitive.
        /// </summary>
        [DataMember(Order = 12, Name = "MaxManualRequestCount")]
        public int MaxManualRequestCount { get; set; }

        [DataMember(Order = 13, Name = "MaxAutoRequestCount")]
        public int MaxAutoRequestCount { get; set; }

    }
}
