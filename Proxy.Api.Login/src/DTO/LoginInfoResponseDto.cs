/*
 * Pairs a session Guid with an AccountTypeEnum value, serialized under the snake-case keys
 * session_id and account_type.
 */
using System.Runtime.Serialization;
using Proxy.Api.Login.Enum;

namespace Proxy.Api.Login.DTO
{
    [DataContract]
    public sealed class LoginInfoResponseDto
    {
        [DataMember(Order = 1, Name = "session_id")]
        public System.Guid SessionId { get; set; }

        [DataMember(Order = 2, Name =  "account_type")]
        public AccountTypeEnum AccountType { get; set; }
    }
}
