/*
 * Holds a shared instance plus a helper that takes a MemoryStream, a byte array and two ints;
 * every call raises NotSupportedException, so nothing is written.
 */
namespace Common.Tools
{
    internal sealed class TreeNodeOptionsClientScope
    {
        // FIELDS //

        protected internal static readonly TreeNodeOptionsClientScope versionList = new TreeNodeOptionsClientScope();

        internal static void FreeDatabase(System.IO.MemoryStream versionList, byte[] previousOutput, int logDisposed, int @lock)
        {
            throw new System.NotSupportedException();
        }
    }
}
