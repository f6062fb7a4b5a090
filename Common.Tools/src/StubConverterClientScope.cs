/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class StubConverterClientScope
    {
        // FIELDS //

        internal static readonly StubConverterClientScope versionList = new StubConverterClientScope();
    }
}
