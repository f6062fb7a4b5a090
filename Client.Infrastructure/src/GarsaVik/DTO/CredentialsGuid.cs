/*
 * Pairs two Guids in a data contract; with no Name set, each serializes under its property name.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [Serializable]
    [DataContract]
    public class CredentialsGuid
    {
        [DataMember(Order = 1)]
        public Guid Ticket { get; set; }
        [DataMember(Order = 2)]
        public Guid AccountId { get; set; }
    }
}
