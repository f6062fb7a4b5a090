/*
 * Pairs an instrument id with one bar, serialized under the property names because no Name is
 * given.
 */
namespace Proxy.Api.Bars.DTO
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class BarsBuildDto
    {
        [DataMember(Order = 1)]
        public Guid InstrumentId { get; set; }

        [DataMember(Order = 2)]
        public BarDto Bar { get; set; }
    }
}
