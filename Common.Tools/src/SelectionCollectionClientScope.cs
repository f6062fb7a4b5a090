/*
 * Holds a shared instance plus a helper typed to produce an ICryptoTransform from a
 * SymmetricAlgorithm; every call raises NotSupportedException, so no transform is created.
 */
namespace Common.Tools
{
    internal sealed class SelectionCollectionClientScope
    {
        // FIELDS //

        protected internal static readonly SelectionCollectionClientScope versionList = new SelectionCollectionClientScope();

        internal static System.Security.Cryptography.ICryptoTransform FreeDatabase(System.Security.Cryptography.SymmetricAlgorithm versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
