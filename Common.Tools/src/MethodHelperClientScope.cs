/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class MethodHelperClientScope
    {
        // FIELDS //

        internal static readonly MethodHelperClientScope versionList = new MethodHelperClientScope();
    }
}
