/*
 * Turns service-interface calls into JSON REST requests and hands out the client objects that
 * route through it. GetInstance builds a client for the requested interface, and each REST client
 * gets this instance, so they all share its Ticket and SessionId. A call goes through GetRequest,
 * then RestClient.Execute, a status check, ReadSessionId and finally deserialization. The session
 * id read from one response is sent as a header on every later request. Quote operations bypass
 * this path and go to a socket client built from the address and param.
 */
namespace Proxy.Api.Factory
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Implementation;
    using Login;
    using Ouotes;
    using GarsaVik.PP.Infrastructure.External.Contracts;
    using Bars;
    using System.Net;
    using System.Runtime.Serialization;
    using System.ServiceModel.Web;
    using Helpers;
    using System.Globalization;
    using System.Diagnostics;
    using RestSharp;
    using NLog;
    using SocketServiceClient = global::Client.Infrastructure.SocketServiceClient;

    public sealed class ProxyWrapperCreator
    {
        #region Static fields

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Assembly file version, read once in the static constructor; only the generic Execute
        /// puts it into the User-Agent.
        /// </summary>
        private static string _fileVersion;

        #endregion

        #region Static ctor

        /// <summary>
        /// Runs once before the first use of the type and reads the version resource of the
        /// assembly file at asm.Location on disk.
        /// </summary>
        static ProxyWrapperCreator()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(asm.Location);

            _fileVersion = fileVersion.FileVersion;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sent as the userSessionId header whenever it is non-null.
        /// </summary>
        public Guid? Ticket { get; set; }

        /// <summary>
        /// Sent as the sessionId header and overwritten by ReadSessionId whenever a successful
        /// response carries a sessionId header.
        /// </summary>
        public Guid? SessionId { get; set; }

        /// <summary>
        /// Built anew on each read, so each read yields a fresh transactionId. The order is
        /// userSessionId, sessionId, then transactionId, and the first two are left out when null.
        /// </summary>
        internal List<Tuple<string, string>> Headers
        {
            get
            {
                List<Tuple<string, string>> headers = new List<Tuple<string, string>>();

                if (Ticket != null)
                {
                    headers.Add(new Tuple<string, string>("userSessionId", Ticket.ToString()));
                }

                if (SessionId != null)
                {
                    headers.Add(new Tuple<string, string>("sessionId", SessionId.ToString()));
                }

                headers.Add(new Tuple<string, string>("transactionId", Guid.NewGuid().ToString()));

                return headers;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Executes wrapper method's logic in order to get results via REST.
        /// </summary>
        /// <typeparam name="T">Expected type of result.</typeparam>
        /// <param name="attributes">WebInvoke attributes of method.</param>
        /// <param name="address">Address.</param>
        /// <param name="obj">Body.</param>
        /// <param name="startIndex">Start index can appear as filter.</param>
        internal T Execute<T>(WebInvokeAttribute attributes, string address, object obj, string startIndex = null)
        {
            RestRequest request = GetRequest(attributes, obj);
            if (request.Resource != null)
            {
                // A null startIndex removes the placeholder, because string.Replace with a null
                // new value deletes the matches: "bars/{startIndex}" becomes "bars/".
                request.Resource = request.Resource.Replace("{startIndex}", startIndex);
            }

            // A new RestClient is made for each call, with a User-Agent of "GarsaVik Marketplace
            // v. " followed by the file version read in the static constructor.
            RestClient restClient = new RestClient(address)
                                        {
                                            UserAgent = string.Concat("GarsaVik Marketplace v. ", _fileVersion)
                                        };

            // Logged before sending; the void overload logs nothing.
            Logger.Info(string.Format("address: {0}, Method: {1}, Resource: {2}, session: {3}", address, request.Method, request.Resource, SessionId));

            IRestResponse response = restClient.Execute(request);

            // Any status other than 200 is an error, including other 2xx codes such as 204. The
            // exception message is the body, or the numeric code (for example "404") only when
            // Content is null.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new WebException(response.Content ?? ((int)response.StatusCode).ToString(CultureInfo.InvariantCulture));
            }

            // Runs only after a 200 status, so a failed call never changes SessionId. It runs
            // before deserialization, so the new id is kept even when the body then fails to
            // parse.
            ReadSessionId(response);

            RestSharpDataContractJsonDeserializer restSharpDataContractJsonDeserializer = new RestSharpDataContractJsonDeserializer();

            T result;
            try
            {
                // Uses the string overload, so an empty body goes to ReadObject and fails instead
                // of yielding default(T).
                result = restSharpDataContractJsonDeserializer.Deserialize<T>(response.Content);
            }
            catch (Exception)
            {
                // The original exception is dropped, so callers see only SerializationException
                // whatever the cause.
                throw new SerializationException("can't deserialize data");
            }

            return result;
        }

        /// <summary>
        /// Execute&lt;T&gt; under the name 006's BarsClient calls it by.
        /// </summary>
        internal T StartMethod<T>(WebInvokeAttribute attributes, string address, object obj, string startIndex = null) => Execute<T>(attributes, address, obj, startIndex);

        /// <summary>
        /// Executes wrapper method's logic in order to get results via REST.
        /// </summary>
        /// <param name="attributes">WebInvoke attributes of method.</param>
        /// <param name="address">Address.</param>
        /// <param name="obj">Body.</param>
        /// <param name="startIndex">Start index can appear as filter.</param>
        internal void Execute(WebInvokeAttribute attributes, string address, object obj, string startIndex = null)
        {
            // Follows the same request path as Execute<T>, but with a fixed User-Agent, no logging
            // and no body parsing; the response content is ignored after the status check.
            RestRequest request = GetRequest(attributes, obj);
            if (request.Resource != null)
            {
                request.Resource = request.Resource.Replace("{startIndex}", startIndex);
            }

            RestClient restClient = new RestClient(address)
                                        {
                                            UserAgent = "GarsaVikMarketplace"
                                        };

            IRestResponse response = restClient.Execute(request);

            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new WebException(response.Content ?? ((int)response.StatusCode).ToString(CultureInfo.InvariantCulture));
            }

            ReadSessionId(response);
        }

        private void ReadSessionId(IRestResponse response)
        {
            // The header name is matched with ordinal, case-sensitive equality, and only the first
            // sessionId header counts.
            Parameter session = response.Headers.FirstOrDefault(x => x.Name == "sessionId");

            if (session != null)
            {
                // new Guid throws FormatException if the header value is not a Guid string, and
                // that exception leaves Execute even though the HTTP call succeeded.
                SessionId = new Guid(session.Value.ToString());
            }
        }

        /// <summary>
        /// Returns request.
        /// </summary>
        /// <param name="attributes">WebInvoke attributes of method.</param>
        /// <param name="obj">Body.</param>
        private RestRequest GetRequest(WebInvokeAttribute attributes, object obj)
        {
            if (attributes == null)
            {
                throw new ArgumentNullException("attributes");
            }

            // The HTTP verb comes from the attribute's Method string via Enum.Parse, which needs a
            // case-sensitive match with a RestSharp Method name such as "POST" and throws
            // ArgumentException otherwise. The serializer is assigned here, before AddBody, so the
            // body is written by RestSharpDataContractJsonSerializer.
            RestRequest request = new RestRequest(attributes.UriTemplate)
                                      {
                                          Method = (Method)Enum.Parse(typeof(Method), attributes.Method),
                                          RequestFormat = DataFormat.Json,
                                          JsonSerializer = new RestSharpDataContractJsonSerializer()
                                      };

            // Calls with no input pass null and get no body.
            if (obj != null)
            {
                request.AddBody(obj);
            }

            // Headers is read once here, which fixes a single transactionId for this request.
            foreach (Tuple<string, string> header in Headers)
            {
                request.AddHeader(header.Item1, header.Item2);
            }

            return request;
        }
        
        #endregion

        /// <summary>
        /// Returns implementation of interface by param T.
        /// </summary>
        /// <typeparam name="T">Declaration of interface of service.</typeparam>
        /// <param name="address"> The address of service.</param>
        /// <returns>Implementation of interface by param T.</returns>
        public T GetInstance<T>(string address, object param = null)
            where T : class
        {
            // Only exact type matches count, so an interface derived from one of these does not
            // match. The REST clients receive this creator and so share its SessionId, while param
            // is used only by the socket client. Any other T, interface or not, throws
            // InvalidOperationException.
            Type type = typeof(T);

            if (type == typeof(IOuotesProxyOperations))
            {
                return new SocketServiceClient(address, param) as T;
            } 
            else if (type == typeof(ILoginService))
            {
                return new LoginClient(this, address) as T;
            }
            else if (type == typeof(ITradeService))
            {
                return new TradeClient(this, address) as T;
            }
            else if (type == typeof(IBarsService))
            {
                return new BarsClient(this, address) as T;
            }
            else
            {
                throw new InvalidOperationException("T must be an interface");
            }
        }
    }
}
