/*
 * Internal class with a null Instance and a static method that takes a DESCryptoServiceProvider
 * and returns an ICryptoTransform.
 */
namespace Client.Contracts {
    internal sealed class SelectionInfo {
        protected internal static readonly SelectionInfo Instance;

        internal static System.Security.Cryptography.ICryptoTransform FreeDatabase(System.Security.Cryptography.DESCryptoServiceProvider versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
