/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PluginProviderClientScope
    {
        // FIELDS //

        protected internal static readonly PluginProviderClientScope versionList = new PluginProviderClientScope();
    }
}
