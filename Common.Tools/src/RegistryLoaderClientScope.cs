/*
 * Holds a shared instance plus a helper that reads the CommunicationState of a WCF object, such as
 * Opened, Faulted or Closed.
 */
namespace Common.Tools
{
    internal sealed class RegistryLoaderClientScope
    {
        // FIELDS //

        protected internal static readonly RegistryLoaderClientScope versionList = new RegistryLoaderClientScope();

        internal static System.ServiceModel.CommunicationState FreeDatabase(System.ServiceModel.ICommunicationObject versionList)
        {
            return versionList.State;
        }
    }
}
