/*
 * Output that pairs an instrument's Guid with its commission, which is sent under the wire name
 * "commission".
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    [DataContract]
    public class InstrumentComissionOutputDTO
    {
        /// <summary>
        /// The type has no parameterless constructor, so code builds instances here, while
        /// DataContractSerializer fills the properties without calling any constructor.
        /// </summary>
        public InstrumentComissionOutputDTO(Guid instrId, decimal comission)
        {
            InstrumentId = instrId;
            Comission = comission;
        }

        [DataMember(Order = 1, Name = "instrumentId")]
        public Guid InstrumentId { get; set; }

        [DataMember(Order = 2, Name = "commission")]
        public decimal Comission { get; set; }
    }
}
