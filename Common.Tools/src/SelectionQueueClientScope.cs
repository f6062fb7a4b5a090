/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class SelectionQueueClientScope
    {
        // FIELDS //
        protected internal static readonly SelectionQueueClientScope versionList = new SelectionQueueClientScope();
    }
}
