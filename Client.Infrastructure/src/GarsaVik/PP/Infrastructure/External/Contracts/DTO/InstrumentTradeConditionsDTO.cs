using System;
using System.Runtime.Serialization;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    /// <summary>
    /// Instrument trade conditions
    /// </summary>
    [DataContract]
    public class InstrumentTradeConditionsDTO
    {
        /// <summary>
        /// Comission is carried under the wire key "commission" and must keep that spelling.
        /// </summary>
        public InstrumentTradeConditionsDTO()
        {

        }

        /// <summary>
        /// Instrument Id
        /// </summary>
        [DataMember(Name = "instrumentId", Order = 1)]
        public Guid InstrumentId { get; set; }

        /// <summary>
        /// Instrument comission
        /// </summary>
        [DataMember(Name = "commission", Order = 2)]
        public decimal Comission { get; set; }

        /// <summary>
        /// Maximum NetLot
        /// </summary>
        [DataMember(Name = "maxNetLot", Order = 3)]
        public decimal MaxNetLot { get; set; }

        /// <summary>
        /// Swap Buy
        /// </summary>
        [DataMember(Name = "swapBuy", Order = 4)]
        public decimal SwapBuy { get; set; }

        /// <summary>
        /// Swap Sell
        /// </summary>
        [DataMember(Name = "swapSell", Order = 5)]
        public decimal SwapSell { get; set; }

        /// <summary>
        /// Максимальное количество ожидающих ордеров
        /// </summary>
        [DataMember(Name = "maxPendingOrders", Order = 6)]
        public int MaxPendingOrders { get; set; }

        /// <summary>
        /// Максимальное количество открытых позиций
        /// </summary>
        [DataMember(Name = "maxOpenPositions", Order = 7)]
        public int MaxOpenPositions { get; set; }
    }
}
