/*
 * Returns one instrument's commission to the caller as a data contract holding the instrument id
 * and the amount.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    /// <summary>
    /// Instrument comission response
    /// </summary>
    [DataContract]
    public class InstrumentComissionOutputDTO
    {
        /// <summary>
        /// The only constructor takes both values, so code building a response must supply them.
        /// DataContractSerializer does not run constructors when it deserializes, so this does not
        /// block reading.
        /// </summary>
        public InstrumentComissionOutputDTO(Guid instrId, decimal comission)
        {
            InstrumentId = instrId;
            Comission = comission;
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
    }  
}
