/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class TreeNodeHelperClientScope
    {
        // FIELDS //

        protected internal static readonly TreeNodeHelperClientScope versionList = new TreeNodeHelperClientScope();
    }
}
