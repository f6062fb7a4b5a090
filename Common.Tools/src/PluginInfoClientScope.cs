/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PluginInfoClientScope
    {
        // FIELDS //

        protected internal static readonly PluginInfoClientScope versionList = new PluginInfoClientScope();
    }
}
