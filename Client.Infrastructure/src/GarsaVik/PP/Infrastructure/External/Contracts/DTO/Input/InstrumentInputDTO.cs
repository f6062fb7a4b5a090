/*
 * Carries the account's culture id and a timestamp for an instrument request.
 */
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    /// <summary>
    /// The wire names differ from the property names, with Localization sent as "cultureId", so
    /// renaming a property leaves the serialized form unchanged.
    /// </summary>
    [DataContract]
    public class InstrumentInputDTO
    {
        public InstrumentInputDTO()
        {
        }

        /// <summary>
        /// Текущая локализация аккаунта    
        /// </summary>
        [DataMember(Name = "cultureId", Order = 1)]
        public int Localization { get; set; }

        /// <summary>
        /// Временная метка
        /// </summary>
        [DataMember(Name = "timestamp", Order = 2)]
        public long Timestamp { get; set; }
    }
}
