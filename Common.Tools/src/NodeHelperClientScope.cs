/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class NodeHelperClientScope
    {
        // FIELDS //

        protected internal static readonly NodeHelperClientScope versionList = new NodeHelperClientScope();
    }
}
