/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ToolbarResolverClientScope
    {
        // FIELDS //

        protected internal static readonly ToolbarResolverClientScope versionList = new ToolbarResolverClientScope();
    }
}
