/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class StubResolverClientScope
    {
        // FIELDS //

        internal static readonly StubResolverClientScope versionList = new StubResolverClientScope();
    }
}
