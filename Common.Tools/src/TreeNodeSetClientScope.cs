/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class TreeNodeSetClientScope
    {
        // FIELDS //

        internal static readonly TreeNodeSetClientScope versionList = new TreeNodeSetClientScope();
    }
}
