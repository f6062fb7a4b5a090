/*
 * Holds one static WCF EndpointAddress slot, explicitly set to null.
 */
namespace Common.Tools
{
    using System.ServiceModel;

    internal sealed class StoreProviderClientScope
    {
        // FIELDS //

        internal static EndpointAddress versionList = null;
    }
}
