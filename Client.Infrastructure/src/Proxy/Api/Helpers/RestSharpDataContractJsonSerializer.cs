/*
 * Adapts RestSharp's ISerializer to DataContractJsonSerializer by writing an object to a memory
 * stream and decoding the bytes as UTF-8 into a JSON string, which the constructor labels as
 * application/json.
 */
using RestSharp.Serializers;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Proxy.Api.Helpers
{
    public class RestSharpDataContractJsonSerializer : ISerializer
    {
        public RestSharpDataContractJsonSerializer()
        {
            ContentType = "application/json";
        }

        public string Serialize(object obj)
        {
            using (var stream = new MemoryStream())
            {
                // The contract is built from the object's runtime type, so a subclass is written
                // with its own members.
                var dcjs = new DataContractJsonSerializer(obj.GetType());
                dcjs.WriteObject(stream, obj);
                var bs = stream.ToArray();
                return Encoding.UTF8.GetString(bs, 0, bs.Length);
            }
        }

        public string RootElement { get; set; }
        public string Namespace { get; set; }
        public string DateFormat { get; set; }
        public string ContentType { get; set; }
    }
}
