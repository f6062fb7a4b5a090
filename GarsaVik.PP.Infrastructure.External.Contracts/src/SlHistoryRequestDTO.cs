/*
 * Asks for one instrument's minimum stop-loss history between two dates.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Marked for both runtime and data-contract serialization, keeping property names.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SlHistoryRequestDTO
    {
        [DataMember]
        public Guid InstrumentId { get; set; }

        [DataMember]
        public DateTime DateFrom { get; set; }

        [DataMember]
        public DateTime DateTo { get; set; }
    }
}
