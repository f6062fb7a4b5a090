/*
 * Writes request bodies as JSON with DataContractJsonSerializer; GetRequest assigns it as the
 * request's JsonSerializer.
 */
namespace Proxy.Api.Helpers
{
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Text;

    using global::RestSharp.Serializers;

    /// <summary>
    /// Serializator.
    /// </summary>
    public class RestSharpDataContractJsonSerializer : ISerializer
    {
        public RestSharpDataContractJsonSerializer()
        {
            ContentType = "application/json";
        }

        public string RootElement { get; set; }

        public string Namespace { get; set; }

        public string DateFormat { get; set; }

        public string ContentType { get; set; }

        public string Serialize(object obj)
        {
            using (var stream = new MemoryStream())
            {
                // Uses the runtime type of obj, so members of a derived DTO are written. A null
                // obj throws here, which GetRequest avoids by adding a body only when obj is
                // non-null.
                var serializer = new DataContractJsonSerializer(obj.GetType());
                serializer.WriteObject(stream, obj);
                byte[] buffur = stream.ToArray();
                // The bytes are decoded back as UTF-8 into the string that RestSharp sends.
                string result = Encoding.UTF8.GetString(buffur, 0, buffur.Length);
                return result;
            }
        }
    }
}
