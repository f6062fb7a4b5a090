/*
 * Data contract pairing a ticket GUID with an account GUID, serialized with Ticket first by
 * explicit order.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.AMS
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
