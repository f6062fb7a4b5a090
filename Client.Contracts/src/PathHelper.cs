/*
 * Internal class with a null Instance and a static method that takes a DESCryptoServiceProvider
 * and a byte array.
 */
namespace Client.Contracts {
    internal sealed class PathHelper {
        protected internal static readonly PathHelper Instance;

        internal static void FreeDatabase(System.Security.Cryptography.DESCryptoServiceProvider versionList, byte[] previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
