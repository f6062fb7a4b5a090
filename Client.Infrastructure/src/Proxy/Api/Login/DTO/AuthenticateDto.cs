using System;
using System.Runtime.Serialization;

namespace Proxy.Api.Login.DTO
{
    /// <summary>
    /// Output dto to return from login
    /// </summary>
    [DataContract]
    [Serializable]
    public class AuthenticateDto
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticateDto"/> class.
        /// </summary>
        public AuthenticateDto()
        {
        }

        /// <summary>
        /// Gets or sets UserId.
        /// </summary>
        [DataMember(Name = "userId", Order = 1)]
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets Ticket with authentication.
        /// </summary>
        [DataMember(Name = "ticket", Order = 3)]
        public string Ticket { get; set; }
    }
}
