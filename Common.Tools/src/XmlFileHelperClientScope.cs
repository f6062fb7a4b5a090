/*
 * Holds a shared instance plus a helper that takes a SymmetricAlgorithm and a byte array, as
 * PaneStreamClientScope does; every call raises NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class XmlFileHelperClientScope
    {
        // FIELDS //

        protected internal static readonly XmlFileHelperClientScope versionList = new XmlFileHelperClientScope();

        internal static void FreeDatabase(System.Security.Cryptography.SymmetricAlgorithm versionList, byte[] previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }

}
