/*
 * Holds a shared instance plus a helper that executes a RestSharp request synchronously on the
 * given client and returns its IRestResponse.
 */
namespace Common.Tools
{
    internal sealed class PackageInvokerClientScope
    {
        // FIELDS //

        protected internal static readonly PackageInvokerClientScope versionList = new PackageInvokerClientScope();

        internal static RestSharp.IRestResponse FreeDatabase(RestSharp.RestClient versionList, RestSharp.RestRequest previousOutput)
        {
            return versionList.Execute(previousOutput);
        }
    }
}
