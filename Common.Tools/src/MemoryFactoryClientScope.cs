/*
 * Holds a shared instance plus a helper that raises an EventHandler synchronously with the given
 * sender and args; a null handler makes Invoke throw NullReferenceException.
 */
namespace Common.Tools
{
    internal sealed class MemoryFactoryClientScope
    {
        // FIELDS //

        protected internal static readonly MemoryFactoryClientScope versionList = new MemoryFactoryClientScope();

        internal static void FreeDatabase(System.EventHandler<System.EventArgs> versionList, object previousOutput, System.EventArgs logDisposed)
        {
            versionList.Invoke(previousOutput, logDisposed);
        }
    }
}
