/*
 * Per-instrument trading terms: commission, maximum net lot, buy and sell swaps, and caps on
 * pending orders and open positions. The Comission property is serialized as "commission", so the
 * wire spelling differs from the C# name, and all members are keyed by the instrument's Guid.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    [DataContract]
    public class InstrumentTradeConditionsDTO
    {
        [DataMember(Order = 1, Name = "instrumentId")]
        public Guid InstrumentId { get; set; }

        [DataMember(Order = 2, Name = "commission")]
        public decimal Comission { get; set; }

        [DataMember(Order = 3, Name = "maxNetLot")]
        public decimal MaxNetLot { get; set; }

        [DataMember(Order = 4, Name = "swapBuy")]
        public decimal SwapBuy { get; set; }

        [DataMember(Order = 5, Name = "swapSell")]
        public decimal SwapSell { get; set; }

        [DataMember(Order = 6, Name = "maxPendingOrders")]
        public int MaxPendingOrders { get; set; }

        [DataMember(Order = 7, Name = "maxOpenPositions")]
        public int MaxOpenPositions { get; set; }
    }
}
