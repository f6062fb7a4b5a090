/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class StoreHelperClientScope
    {
        // FIELDS //

        protected internal static readonly StoreHelperClientScope versionList = new StoreHelperClientScope();
    }
}
