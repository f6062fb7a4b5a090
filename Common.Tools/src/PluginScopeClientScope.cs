/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PluginScopeClientScope
    {
        // FIELDS //

        protected internal static readonly PluginScopeClientScope versionList = new PluginScopeClientScope();
    }
}
