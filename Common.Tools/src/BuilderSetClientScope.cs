/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a parameterless
 * method typed to return a DESCryptoServiceProvider.
 */
namespace Common.Tools
{
    internal sealed class BuilderSetClientScope
    {
        internal static readonly BuilderSetClientScope versionList;

        internal static System.Security.Cryptography.DESCryptoServiceProvider FreeDatabase()
        {
            throw new System.NotSupportedException();
        }
    }
}
