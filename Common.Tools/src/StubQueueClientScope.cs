/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class StubQueueClientScope
    {
        // FIELDS //

        internal static readonly StubQueueClientScope versionList = new StubQueueClientScope();
    }
}
