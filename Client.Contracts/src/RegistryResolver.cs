/*
 * Internal class with a null Instance and a static method that takes an ICryptoTransform and
 * returns an int.
 */
namespace Client.Contracts {
    internal sealed class RegistryResolver {
        protected internal static readonly RegistryResolver Instance;

        internal static int FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
