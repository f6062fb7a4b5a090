/*
 * Starts a System.Timers.Timer, after which its Elapsed event fires at each interval, on
 * thread-pool threads unless a SynchronizingObject is set.
 */
namespace Common.Tools
{
    internal sealed class DirectoryInvokerClientScope
    {
        protected internal static readonly DirectoryInvokerClientScope versionList;

        internal static void FreeDatabase(System.Timers.Timer versionList)
        {
            versionList.Start();
        }
    }
}
