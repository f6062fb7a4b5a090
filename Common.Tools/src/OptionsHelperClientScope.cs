/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class OptionsHelperClientScope
    {
        // FIELDS //

        internal static readonly OptionsHelperClientScope versionList = new OptionsHelperClientScope();
    }
}
