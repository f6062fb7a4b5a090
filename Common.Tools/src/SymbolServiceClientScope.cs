/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class SymbolServiceClientScope
    {
        // FIELDS //

        protected internal static readonly SymbolServiceClientScope versionList = new SymbolServiceClientScope();
    }
}
