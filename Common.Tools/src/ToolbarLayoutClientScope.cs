/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ToolbarLayoutClientScope
    {
        // FIELDS //
        internal static readonly ToolbarLayoutClientScope versionList = new ToolbarLayoutClientScope();
    }
}
