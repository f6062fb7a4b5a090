/*
 * Carries a user id and a ticket as a data contract serialized under the keys userId and ticket.
 */
using System;
using System.Runtime.Serialization;

namespace Proxy.Api.Login.DTO
{
    [Serializable]
    [DataContract]
    public class AuthenticateDto
    {
        [DataMember(Order = 1, Name = "userId")]
        public string UserId { get; set; }

        [DataMember(Order = 3, Name = "ticket")]
        public string Ticket { get; set; }
    }
}
