/*
 * Holds a shared instance plus a parameterless helper typed to return an Assembly; every call
 * raises NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class TextFileTableClientScope
    {
        // FIELDS //

        internal static readonly TextFileTableClientScope versionList = new TextFileTableClientScope();

        internal static System.Reflection.Assembly FreeDatabase()
        {
            throw new System.NotSupportedException();
        }
    }
}
