/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class SymbolHelperClientScope
    {
        // FIELDS //

        protected internal static readonly SymbolHelperClientScope versionList = new SymbolHelperClientScope();
    }
}
