/*
 * Internal class with a null Instance and a static method that takes an ICryptoTransform, a byte
 * array and two ints and returns a byte array.
 */
namespace Client.Contracts {
    internal sealed class ResourceTree {
        protected internal static readonly ResourceTree Instance;

        internal static byte[] FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList, byte[] previousOutput, int logDisposed, int @lock)
        {
            throw new System.NotSupportedException();
        }
    }
}
