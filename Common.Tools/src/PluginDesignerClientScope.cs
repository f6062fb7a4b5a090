/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PluginDesignerClientScope
    {
        // FIELDS //

        protected internal static readonly PluginDesignerClientScope versionList = new PluginDesignerClientScope();
    }
}
