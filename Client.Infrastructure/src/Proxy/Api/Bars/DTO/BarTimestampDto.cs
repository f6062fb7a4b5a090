/*
 * Wraps a single timestamp as the only member of its data contract.
 */
namespace Proxy.Api.Bars.DTO
{
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class BarTimestampDto
    {
        [DataMember(Name = "timestamp", Order = 0)]
        public long Timestamp { get; set; }
    }
}
