/*
 * Response contract that holds an integer MinStopLoss with its activation date and an optional
 * deactivation date.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    [Serializable]
    [DataContract]
    public class SlHistoryResponseDTO
    {
        public SlHistoryResponseDTO() { }

        [DataMember]
        public DateTime DateActivate { get; set; }

        /// <summary>
        /// Nullable, so a record may carry no deactivation date.
        /// </summary>
        [DataMember]
        public DateTime? DateDeactivate { get; set; }

        [DataMember]
        public int MinStopLoss { get; set; }
    }
}
