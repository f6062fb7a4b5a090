/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class NodeServiceClientScope
    {
        // FIELDS //

        protected internal static readonly NodeServiceClientScope versionList = new NodeServiceClientScope();
    }
}
