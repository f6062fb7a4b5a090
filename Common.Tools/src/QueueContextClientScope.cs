/*
 * Holds a shared instance plus a helper that removes the last occurrence of one delegate's
 * invocation list from another, as an event remove accessor does; if no match is found the source
 * comes back unchanged.
 */
namespace Common.Tools
{
    internal sealed class QueueContextClientScope
    {
        // FIELDS //

        internal static readonly QueueContextClientScope versionList = new QueueContextClientScope();

        internal static System.Delegate FreeDatabase(System.Delegate versionList, System.Delegate previousOutput)
        {
            return System.Delegate.Remove(versionList, previousOutput);
        }
    }
}
