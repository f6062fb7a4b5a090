/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PluginClientScope
    {
        // FIELDS //

        protected internal static readonly PluginClientScope versionList = new PluginClientScope();
    }
}
