/*
 * Reply of LoginExt: a Guid ticket, a name and a second name each with an En variant, an email, a
 * private id and a user id, serialized under camel-case keys.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Proxy.Api.Login.Enum;

namespace Proxy.Api.Login.DTO
{
    [Serializable]
    [DataContract]
    public sealed class LoginInfoExtResponseDto
    {
        [DataMember(Order = 1, Name = "ticket")]
        public Guid Ticket { get; set; }

        [DataMember(Order = 3, Name="name")]
        public string Name { get; set; }

        [DataMember(Order = 4, Name = "nameEn")]
        public string NameEn { get; set; }

        [DataMember(Order = 5, Name = "secondName")]
        public string SecondName { get; set; }

        [DataMember(Order = 6, Name = "secondNameEn")]
        public string SecondNameEn { get; set; }

        [DataMember(Order = 7, Name = "email")]
        public string Email { get; set; }

        [DataMember(Order = 8, Name = "privateId")]
        public string PrivateId { get; set; }

        /// <summary>
        /// Shares Order 8 with PrivateId; members of equal Order serialize alphabetically by name,
        /// so privateId comes before userId.
        /// </summary>
        [DataMember(Order = 8, Name = "userId")]
        public string UserId { get; set; }
    }
}
