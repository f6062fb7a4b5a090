using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    /// <summary>
    /// The class lacks [DataContract], so DataContractSerializer ignores these DataMember names.
    /// </summary>
    public class InstrumentStatusDTO
    {
        [DataMember(Order = 1, Name = "instrumentId")]
        public Guid InstrumentId { get; set; }

        [DataMember(Order = 2, Name = "status")]
        public Enums.ActivationStatus Status { get; set; }
    }
}
