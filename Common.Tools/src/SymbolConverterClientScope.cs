/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class SymbolConverterClientScope
    {
        // FIELDS //

        protected internal static readonly SymbolConverterClientScope versionList = new SymbolConverterClientScope();
    }
}
