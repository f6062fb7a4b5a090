/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class TreeNodeTypeClientScope
    {
        // FIELDS //

        protected internal static readonly TreeNodeTypeClientScope versionList = new TreeNodeTypeClientScope();
    }
}
