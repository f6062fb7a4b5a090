/*
 * Instrument request carrying a culture id and a timestamp, where the Localization property
 * travels under the wire name "cultureId".
 */
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    [DataContract]
    public class InstrumentInputDTO
    {
        [DataMember(Order = 1, Name = "cultureId")]
        public int Localization { get; set; }

        [DataMember(Order = 2, Name = "timestamp")]
        public long Timestamp { get; set; }
    }
}
