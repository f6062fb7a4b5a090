/*
 * Pairs an instrument's Guid with an ActivationStatus value, serialized as "instrumentId" and
 * "status".
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    [DataContract]
    public class InstrumentStatusDTO
    {
        [DataMember(Order = 1, Name = "instrumentId")]
        public Guid InstrumentId { get; set; }

        [DataMember(Order = 2, Name = "status")]
        public Enums.ActivationStatus Status { get; set; }
    }
}
