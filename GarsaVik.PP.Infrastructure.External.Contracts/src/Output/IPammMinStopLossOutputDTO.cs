/*
 * Carries one instrument's minimum stop-loss, in points, as a data contract serialized under the
 * names instrumentId and min-sl, in that order.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class IPammMinStopLossOutputDTO
    {
        /// <summary>
        /// Stores both arguments as given; a null minStopLoss stays null, meaning no minimum is
        /// set.
        /// </summary>
        public IPammMinStopLossOutputDTO(Guid instrId, int? minStopLoss)
        {
            this.InstrumentId = instrId;
            this.MinStopLoss = minStopLoss;
        }

        /// <summary>
        /// Идентификатор инструмента
        /// </summary>
        [DataMember(Name = "instrumentId", Order = 1)]
        public Guid InstrumentId { get; set; }

        /// <summary>
        /// Мин. стоп-лосс в пунктах
        /// </summary>
        [DataMember(Name = "min-sl", Order = 2)]
        public int? MinStopLoss { get; set; }
    }
}
