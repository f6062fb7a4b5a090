/*
 * Holds a shared instance plus a helper that takes a long and is typed to return a byte array;
 * every call raises NotSupportedException.
 */
namespace Common.Tools
{
    using System.Collections.Concurrent;

    internal sealed class StreamLoaderClientScope
    {
        // FIELDS //

        internal static readonly StreamLoaderClientScope versionList = new StreamLoaderClientScope();

        internal static byte[] FreeDatabase(long versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
