/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PluginHelperClientScope
    {
        // FIELDS //

        protected internal static readonly PluginHelperClientScope versionList = new PluginHelperClientScope();
    }
}
