/*
 * Holds a required timestamp and optional limit and offset; a limit or offset missing from the
 * input stays at zero.
 */
namespace Proxy.Api.Bars.DTO
{
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class BarChangesItemDto
    {
        [DataMember(IsRequired = true, Name = "timestamp", Order = 1)]
        public long TimeStamp { get; set; }

        [DataMember(IsRequired = false, Name = "limit", Order = 2)]
        public int Limit { get; set; }

        [DataMember(IsRequired = false, Name = "offset", Order = 3)]
        public int Offset { get; set; }
    }
}
