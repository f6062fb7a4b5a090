/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class TextFileHelperClientScope
    {
        // FIELDS //

        internal static readonly TextFileHelperClientScope versionList = new TextFileHelperClientScope();
    }
}
