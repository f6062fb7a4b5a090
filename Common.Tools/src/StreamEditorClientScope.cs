/*
 * Holds a shared instance plus a helper that takes an Assembly and a name string and is typed to
 * return a Stream; every call raises NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class StreamEditorClientScope
    {
        // FIELDS //

        protected internal static readonly StreamEditorClientScope versionList = new StreamEditorClientScope();

        internal static System.IO.Stream FreeDatabase(System.Reflection.Assembly versionList, string previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
