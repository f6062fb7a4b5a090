using System.Runtime.Serialization;

namespace Proxy.Api.Common.DTO
{
    [DataContract]
    public class CommonQuoteDTO : BaseObject
    {
    }
}
