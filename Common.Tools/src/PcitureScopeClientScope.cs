/*
 * Holds a shared instance plus a helper that returns the DispatchRuntime of a WCF
 * EndpointDispatcher; ViewContextClientScope then reads that runtime's MessageInspectors
 * collection.
 */
namespace Common.Tools
{
    internal sealed class PcitureScopeClientScope
    {
        // FIELDS //

        protected internal static readonly PcitureScopeClientScope versionList = new PcitureScopeClientScope();

        internal static System.ServiceModel.Dispatcher.DispatchRuntime FreeDatabase(System.ServiceModel.Dispatcher.EndpointDispatcher versionList)
        {
            return versionList.DispatchRuntime;
        }
    }
}
