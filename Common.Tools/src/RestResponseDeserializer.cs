using RestSharp;
using RestSharp.Deserializers;

using System.ServiceModel;
using NLog;

using System.Windows.Controls;

namespace Common.Tools
{
      /// <summary>
      /// Default Deserializer
      /// </summary>
      public sealed class RestResponseDeserializer : IDeserializer
      {
            /// <summary>
            /// RootElement, Namespace and DateFormat are only stored to satisfy IDeserializer;
            /// Deserialize never reads them.
            /// </summary>
            private string rootElement;
            private string xmlNamespace;
            private string dateFormat;

            public RestResponseDeserializer()
            {
            }

            /// <summary>
            /// Deserialize the web response into the concrete object
            /// </summary>
            /// <typeparam name="T">type of class to deserialize response into</typeparam>
            /// <param name="response">http response of api call</param>
            /// <returns>deserialized object</returns>
            public T Deserialize<T>(IRestResponse response)
            {
                  // The response is turned into an input object here, and that object is disposed
                  // in the finally block whether or not deserialization succeeds.
                  var input = CommandTreeClientScope.FreeDatabase(GroupTokenClientScope.FreeDatabase(ConfigStackClientScope.FreeDatabase(), ConnectionConverterClientScope.FreeDatabase(response)));

                  try
                  {
                        // The target type is resolved from the type handle of T, so the cast
                        // always matches the requested type unless the helper returns something
                        // else, which throws InvalidCastException.
                        return (T)MenuInvokerClientScope.FreeDatabase(DialogLoaderClientScope.FreeDatabase(ActionDictionaryClientScope.FreeDatabase(typeof(T).TypeHandle)), input);
                  }
                  finally
                  {
                        // The null-conditional call lets the method finish cleanly if the input
                        // helper returned null.
                        input?.Dispose();
                  }
            }

            /// <summary>
            /// The XML root element name will be specified as this
            /// </summary>
            public string RootElement
            {
                  get { return rootElement; }
                  set { rootElement = value; }
            }

            /// <summary>
            /// The XML element namespace
            /// </summary>
            public string Namespace
            {
                  get { return xmlNamespace; }
                  set { xmlNamespace = value; }
            }

            /// <summary>
            /// The XML element date format
            /// </summary>
            public string DateFormat
            {
                  get { return dateFormat; }
                  set { dateFormat = value; }
            }
      }
}
