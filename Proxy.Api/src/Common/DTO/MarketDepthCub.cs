using System.Runtime.Serialization;

namespace Proxy.Api.Common.DTO
{
    [DataContract]
    public class MarketDepthCub : BaseObject
    {
    }
}
