using System;
using System.Runtime.Serialization;
using Proxy.Api.Login.Enum;

namespace Proxy.Api.Login.DTO
{
    /// <summary>
    /// Информация о пользователе
    /// </summary>
    [DataContract]
    public sealed class LoginInfoResponseDto
    {
        /// <summary>
        /// Public parameterless constructor for the deserializer; the names with underscores match
        /// the server's JSON field names.
        /// </summary>
        public LoginInfoResponseDto()
        {
            
        }

        /// <summary>
        /// Session id
        /// </summary>
        [DataMember(Name = "session_id",Order = 1)]
        public Guid SessionId { get; set; }
       
        /// <summary>
        /// Тип учетной записи
        /// </summary>
        [DataMember(Name = "account_type", Order = 2)]
        public AccountTypeEnum AccountType { get; set; }
    }
}
