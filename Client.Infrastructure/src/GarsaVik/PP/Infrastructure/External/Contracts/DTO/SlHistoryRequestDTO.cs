/*
 * Request contract that names one instrument and a date range given by DateFrom and DateTo.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    /// <summary>
    /// Marked both [Serializable] and [DataContract], so it works with binary serialization and
    /// with the data-contract serializer.
    /// </summary>
    [Serializable]
    [DataContract]
    public class SlHistoryRequestDTO
    {
        public SlHistoryRequestDTO() { }

        [DataMember]
        public Guid InstrumentId { get; set; }

        [DataMember]
        public DateTime DateFrom { get; set; }

        [DataMember]
        public DateTime DateTo { get; set; }
    }
}
