/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class NodeManagerClientScope
    {
        // FIELDS //
        protected internal static readonly NodeManagerClientScope versionList = new NodeManagerClientScope();
    }
}
