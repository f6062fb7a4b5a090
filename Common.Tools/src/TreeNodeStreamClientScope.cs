/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class TreeNodeStreamClientScope
    {
        // FIELDS //

        internal static readonly TreeNodeStreamClientScope versionList = new TreeNodeStreamClientScope();
    }
}
