/*
 * Internal class with a null Instance and a static method that takes a Stream, a byte array and
 * two ints and returns an int.
 */
namespace Client.Contracts {
    internal sealed class PartitionCollection {
        protected internal static readonly PartitionCollection Instance;

        internal static int FreeDatabase(System.IO.Stream versionList, byte[] previousOutput, int logDisposed, int @lock)
        {
            throw new System.NotSupportedException();
        }
    }
}
