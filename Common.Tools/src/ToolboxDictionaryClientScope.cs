/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    internal sealed class ToolboxDictionaryClientScope
    {
        // FIELDS //

        protected internal static readonly ToolboxDictionaryClientScope versionList = new ToolboxDictionaryClientScope();
    }
}
