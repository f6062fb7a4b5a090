/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class NodeLayoutClientScope
    {
        // FIELDS //

        internal static readonly NodeLayoutClientScope versionList = new NodeLayoutClientScope();
    }
}
