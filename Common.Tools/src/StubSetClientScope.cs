/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class StubSetClientScope
    {
        // FIELDS //

        protected internal static readonly StubSetClientScope versionList = new StubSetClientScope();
    }
}
