/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    internal sealed class ToolboxSerializerClientScope
    {
        // FIELDS //

        protected internal static readonly ToolboxSerializerClientScope versionList = new ToolboxSerializerClientScope();
    }
}
