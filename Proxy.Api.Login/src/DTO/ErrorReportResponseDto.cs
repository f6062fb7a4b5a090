/*
 * Response to the error-report POST: a Guid Id and an IsAcceptLogs flag, serialized under the
 * property names.
 */
using System;
using System.Runtime.Serialization;

namespace Proxy.Api.Login.DTO
{
    [DataContract]
    public sealed class ErrorReportResponseDto
    {
        [DataMember(Order = 1)]
        public Guid Id { get; set; }

        [DataMember(Order = 2)]
        public bool IsAcceptLogs { get; set; }
    }
}
