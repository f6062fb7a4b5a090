/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class TextFileManagerClientScope
    {
        // FIELDS //

        internal static readonly TextFileManagerClientScope versionList = new TextFileManagerClientScope();
    }
}
