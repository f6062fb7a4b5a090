/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ToolbarContextClientScope
    {
        // FIELDS //

        internal static readonly ToolbarContextClientScope versionList = new ToolbarContextClientScope();
    }
}
