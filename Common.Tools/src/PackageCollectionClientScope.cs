/*
 * Holds a shared instance plus a helper that takes a stream, a byte array and two ints and returns
 * an int; every call raises NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class PackageCollectionClientScope
    {
        // FIELDS //

        protected internal static readonly PackageCollectionClientScope versionList = new PackageCollectionClientScope();

        internal static int FreeDatabase(System.IO.Stream versionList, byte[] previousOutput, int logDisposed, int @lock)
        {
            throw new System.NotSupportedException();
        }
    }
}
