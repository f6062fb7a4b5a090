/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class StubInfoClientScope
    {
        // FIELDS //

        protected internal static readonly StubInfoClientScope versionList = new StubInfoClientScope();
    }
}
