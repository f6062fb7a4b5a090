/*
 * Describes one period in which a minimum stop-loss value applied.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract]
    public class SlHistoryResponseDTO
    {
        [DataMember]
        public DateTime DateActivate { get; set; }

        /// <summary>
        /// Null means the period has no deactivation date, so it is still in effect.
        /// </summary>
        [DataMember]
        public DateTime? DateDeactivate { get; set; }

        [DataMember]
        public int MinStopLoss { get; set; }
    }
}
