/*
 * Sends REST calls with RestSharp, using the routing described by the WebInvokeAttribute on a
 * named method of the contract type TContract. FreeDatabase reads that attribute, CreateRequest
 * turns it into a JSON request with an optional body and an authorization header taken from the
 * stored credentials, and CreateClient prepares a client for the base URL. Any response status
 * other than 200 OK is thrown as an exception.
 */
using System;
using System.Net;
using System.Reflection;
using System.ServiceModel.Web;

using Proxy.Api.Login.DTO;

using RestSharp;
using RestSharp.Deserializers;

namespace Common.Tools
{
    public static class WebInvokeRestClient
    {
        private static LoginInfoResponseDto credentials;

        public static void FreeDatabase<TContract>(string methodName, string baseUrl, object body = null)
        {
            // The method is looked up by name on TContract, and its WebInvokeAttribute supplies
            // the request route and HTTP verb. A method without the attribute gives null, which
            // CreateRequest rejects.
            WebInvokeAttribute attribute = DatabaseLoaderClientScope.FreeDatabase(ActionDictionaryClientScope.FreeDatabase(typeof(TContract).TypeHandle), methodName).GetCustomAttribute<WebInvokeAttribute>();
            RestRequest request = CreateRequest(attribute, body);

            RestClient client = CreateClient(baseUrl);
            IRestResponse response = PackageInvokerClientScope.FreeDatabase(client, request);

            // Only 200 counts as success. Any other status, for example 201 or 404, is cast to its
            // number and included in the exception message.
            if (ImageTreeClientScope.FreeDatabase(response) is not HttpStatusCode.OK)
            {
                int statusCode = (int)ImageTreeClientScope.FreeDatabase(response);
                throw BitmapCollectionClientScope.FreeDatabase(PackageQueueClientScope.FreeDatabase(ref statusCode, ImageCollectionClientScope.FreeDatabase()));
            }
        }

        private static RestClient CreateClient(string baseUrl)
        {
            RestClient client = ConnectionDesignerClientScope.FreeDatabase(baseUrl);

            TreeNodeDesignerClientScope.FreeDatabase(client);

            // A RestResponseDeserializer is registered under a fixed key on each new client, which
            // is built fresh for every call.
            ActivityQueueClientScope.FreeDatabase(client, StoreConverterClientScope.FreeDatabase(8906), new RestResponseDeserializer());

            return client;
        }

        private static RestRequest CreateRequest(WebInvokeAttribute attribute, object body)
        {
            // Throws when the named contract method has no WebInvokeAttribute, before any request
            // is built.
            if (attribute is null)
            {
                throw OptionsOptionsClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(8939));
            }

            RestRequest request = NodeTokenClientScope.FreeDatabase(SelectionSerializerClientScope.FreeDatabase(attribute));

            // The verb text from the attribute is converted through a lookup on an enum type and
            // cast to RestSharp's Method.
            OptionsManagerClientScope.FreeDatabase(request, (Method)ImageTokenClientScope.FreeDatabase(
                ActionDictionaryClientScope.FreeDatabase(PathProviderClientScope.FreeComponent()), ResourceLoaderClientScope.FreeDatabase(attribute)));

            ConnectionStackClientScope.FreeDatabase(request, DataFormat.Json);
            AddinSettingsClientScope.FreeDatabase(request, StoreManagerClientScope.FreeDatabase());

            // The body is attached only when one is given, so calls without a body send none.
            if (body is not null)

                _ = BitmapInfoClientScope.FreeDatabase(request, body);

            // The authorization header is added only while Credentials is set. Otherwise the
            // request goes out without it.
            if (AuthHeader is not null)
                _ = FormStackClientScope.FreeDatabase(request, ActivityTypeClientScope.FreeDatabase(AuthHeader), ServerResolverClientScope.FreeDatabase(AuthHeader));

            return request;
        }

        private static LoginInfoResponseDto Credentials
        {
            get => credentials;
            set => credentials = value;
        }

        private static Tuple<string, string> AuthHeader
        {
            // Returns a pair made of a fixed header name and a value built from the credentials,
            // or null when no credentials are stored.
            get => Credentials is not null
                ? ImageClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(8960), WindowCollectionClientScope.FreeDatabase(Credentials).ToString())
                : null;
        }
    }
}
