/*
 * Holds a shared instance plus a helper that reads the HTTP method string of a WebInvoke
 * attribute, e.g. POST.
 */
namespace Common.Tools
{
    internal sealed class ResourceLoaderClientScope
    {
        // FIELDS //

        protected internal static readonly ResourceLoaderClientScope versionList = new ResourceLoaderClientScope();

        internal static string FreeDatabase(System.ServiceModel.Web.WebInvokeAttribute versionList)
        {
            return versionList.Method;
        }
    }
}
