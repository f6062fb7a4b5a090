/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class NetworkQueueClientScope
    {
        // FIELDS //

        protected internal static readonly NetworkQueueClientScope versionList = new NetworkQueueClientScope();
    }
}
