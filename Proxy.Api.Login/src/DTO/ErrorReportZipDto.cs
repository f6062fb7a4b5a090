/*
 * Body of the error-report PUT: a Guid Id and a Zip byte array, serialized under the property
 * names.
 */
using System;
using System.Runtime.Serialization;

namespace Proxy.Api.Login.DTO
{
    [DataContract]
    public sealed class ErrorReportZipDto
    {
        [DataMember(Order = 1)]
        public Guid Id { get; set; }

        [DataMember(Order = 2)]
        public byte[] Zip { get; set; }
    }
}
