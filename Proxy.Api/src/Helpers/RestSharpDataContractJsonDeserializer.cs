/*
 * Reads JSON response bodies with DataContractJsonSerializer for RestSharp; Execute<T> in the
 * creator calls the string overload directly.
 */
namespace Proxy.Api.Helpers
{
    using System.IO;
    using System.Runtime.Serialization.Json;
    using System.Text;
    using RestSharp;
    using RestSharp.Deserializers;
    
    /// <summary>
    /// Deserializator.
    /// </summary>
    public class RestSharpDataContractJsonDeserializer : IDeserializer
    {
        public string RootElement { get; set; }

        public string Namespace { get; set; }

        public string DateFormat { get; set; }
    
        /// <summary>
        /// The text is encoded as UTF-8 and read by a serializer built for T on each call; a null
        /// string makes GetBytes throw.
        /// </summary>
        public T Deserialize<T>(string response)
        {
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(response)))
            {
                DataContractJsonSerializer deserializer = new DataContractJsonSerializer(typeof(T));
                return (T)deserializer.ReadObject(ms);
            }
        }

        /// <summary>
        /// A null response or empty Content gives default(T), for example 0 for int, without any
        /// parsing.
        /// </summary>
        public T Deserialize<T>(IRestResponse response)
        {
            if (response == null || string.IsNullOrEmpty(response.Content))
            {
                return default(T);
            }

            return this.Deserialize<T>(response.Content);
        }
    }
}
