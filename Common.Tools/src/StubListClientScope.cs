/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class StubListClientScope
    {
        // FIELDS //

        protected internal static readonly StubListClientScope versionList = new StubListClientScope();
    }
}
