/*
 * Pairs an instrument's Guid id with its ActivationStatus so both travel as "instrumentId" and
 * "status" in a data contract.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    [DataContract]
    public class InstrumentStatusDTO
    {
        public InstrumentStatusDTO()
        {
        }

        [DataMember(Name = "instrumentId", Order = 1)]
        public Guid InstrumentId { get; set; }

        [DataMember(Name = "status", Order = 2)]
        public ActivationStatus Status { get; set; }
    }
}
