/*
 * Holds a shared instance plus a helper that takes a MemoryStream and is typed to return a byte
 * array; every call raises NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class TreeNodeInfoClientScope
    {
        // FIELDS //

        protected internal static readonly TreeNodeInfoClientScope versionList = new TreeNodeInfoClientScope();

        internal static byte[] FreeDatabase(System.IO.MemoryStream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
