/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PluginEditorClientScope
    {
        // FIELDS //

        internal static readonly PluginEditorClientScope versionList = new PluginEditorClientScope();
    }
}
