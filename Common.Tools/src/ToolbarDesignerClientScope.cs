/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ToolbarDesignerClientScope
    {
        // FIELDS //

        protected internal static readonly ToolbarDesignerClientScope versionList = new ToolbarDesignerClientScope();
    }
}
