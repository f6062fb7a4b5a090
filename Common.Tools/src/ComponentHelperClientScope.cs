/*
 * Returns the Endpoint of a WCF ChannelFactory; ActivityDictionaryClientScope can then reach that
 * endpoint's Behaviors collection.
 */
namespace Common.Tools
{
    internal sealed class ComponentHelperClientScope
    {
        protected internal static readonly ComponentHelperClientScope versionList;

        internal static System.ServiceModel.Description.ServiceEndpoint FreeDatabase(System.ServiceModel.ChannelFactory versionList)
        {
            return versionList.Endpoint;
        }
    }
}
