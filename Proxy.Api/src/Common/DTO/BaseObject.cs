using System.Runtime.Serialization;

namespace Proxy.Api.Common.DTO
{
    /// <summary>
    /// Base of the objects sent between client and aggregation service; SerializationManager
    /// registers its sub-types with protobuf-net under tags 101 to 107.
    /// </summary>
    [DataContract]
    public class BaseObject
    {
    }
}
