/*
 * Holds a shared instance plus a helper that takes a SymmetricAlgorithm and a byte array; every
 * call raises NotSupportedException, leaving the algorithm unchanged.
 */
namespace Common.Tools
{
    internal sealed class PaneStreamClientScope
    {
        // FIELDS //

        protected internal static readonly PaneStreamClientScope versionList = new PaneStreamClientScope();

        internal static void FreeDatabase(System.Security.Cryptography.SymmetricAlgorithm versionList, byte[] previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
