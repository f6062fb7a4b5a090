/*
 * Holds a shared instance plus a helper that releases a Monitor lock; if the calling thread does
 * not own it, SynchronizationLockException is raised.
 */
namespace Common.Tools
{
    internal sealed class ServerInfoClientScope
    {
        // FIELDS //

        internal static readonly ServerInfoClientScope versionList = new ServerInfoClientScope();

        internal static void FreeDatabase(object versionList)
        {
            System.Threading.Monitor.Exit(versionList);
        }
    }
}
