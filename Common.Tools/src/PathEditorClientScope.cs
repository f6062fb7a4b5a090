/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PathEditorClientScope
    {
        // FIELDS //

        protected internal static readonly PathEditorClientScope versionList = new PathEditorClientScope();
    }
}
