/*
 * Adapts RestSharp's IDeserializer to DataContractJsonSerializer, turning a response's text into a
 * T by encoding it as UTF-8 and reading it back from a memory stream.
 */
using RestSharp;
using RestSharp.Deserializers;
using System.IO;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;

namespace Proxy.Api.Helpers
{
    public class RestSharpDataContractJsonDeserializer: IDeserializer
    {
        public RestSharpDataContractJsonDeserializer()
        {
        }

        public T Deserialize<T>(string response)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(response)))
            {
                var dcs = new DataContractJsonSerializer(typeof(T));
                return (T)dcs.ReadObject(stream);
            }
        }

        public T Deserialize<T>(IRestResponse response)
        {
            // A null response or an empty body yields default(T), so reference types come back as
            // null instead of raising a JSON parse error.
            if (response == null || string.IsNullOrEmpty(response.Content))
                return default(T);

            return Deserialize<T>(response.Content);
        }

        public string RootElement { get; set; }
        public string Namespace { get; set; }
        public string DateFormat { get; set; }
    }
}
