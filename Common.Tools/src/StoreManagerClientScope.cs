/*
 * Holds a shared instance plus a factory that returns a new RestSharpDataContractJsonSerializer on
 * every call, so no serializer is shared between callers.
 */
namespace Common.Tools
{
    internal sealed class StoreManagerClientScope
    {
        // FIELDS //

        internal static readonly StoreManagerClientScope versionList = new StoreManagerClientScope();

        internal static Proxy.Api.Helpers.RestSharpDataContractJsonSerializer FreeDatabase()
        {
            return new Proxy.Api.Helpers.RestSharpDataContractJsonSerializer();
        }
    }
}
