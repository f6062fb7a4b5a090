/*
 * Holds a shared instance plus a helper that reads the UriTemplate string of a WebInvoke
 * attribute; ResourceLoaderClientScope reads the HTTP method from the same attribute type.
 */
namespace Common.Tools
{
    using System.ComponentModel.Composition;
    using System.ServiceModel;

    internal sealed class SelectionSerializerClientScope
    {
        // FIELDS //

        protected internal static readonly SelectionSerializerClientScope versionList = new SelectionSerializerClientScope();

        internal static string FreeDatabase(System.ServiceModel.Web.WebInvokeAttribute versionList)
        {
            return versionList.UriTemplate;
        }
    }
}
