/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class NetworkHelperClientScope
    {
        // FIELDS //

        protected internal static readonly NetworkHelperClientScope versionList = new NetworkHelperClientScope();
    }
}
