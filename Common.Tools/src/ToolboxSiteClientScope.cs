/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ToolboxSiteClientScope
    {
        // FIELDS //

        protected internal static readonly ToolboxSiteClientScope versionList = new ToolboxSiteClientScope();
    }
}
