/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ToolboxConverterClientScope
    {
        // FIELDS //

        internal static readonly ToolboxConverterClientScope versionList = new ToolboxConverterClientScope();
    }
}
