/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class StubDictionaryClientScope
    {
        // FIELDS //

        protected internal static readonly StubDictionaryClientScope versionList = new StubDictionaryClientScope();
    }
}
