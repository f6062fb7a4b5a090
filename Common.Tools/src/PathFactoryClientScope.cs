/*
 * Holds a shared instance plus a helper that aborts a WCF communication object, moving it straight
 * to Closed without a graceful shutdown.
 */
namespace Common.Tools
{
    internal sealed class PathFactoryClientScope
    {
        // FIELDS //

        protected internal static readonly PathFactoryClientScope versionList = new PathFactoryClientScope();

        internal static void FreeDatabase(System.ServiceModel.ICommunicationObject versionList)
        {
            versionList.Abort();
        }
    }
}
