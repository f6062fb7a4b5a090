/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes a string and NumberStyles and is typed to return a long.
 */
namespace Common.Tools
{
    internal sealed class FileSetClientScope
    {
        internal static readonly FileSetClientScope versionList;

        internal static long FreeDatabase(string versionList, System.Globalization.NumberStyles previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
