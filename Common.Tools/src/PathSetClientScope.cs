/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PathSetClientScope
    {
        // FIELDS //

        internal static readonly PathSetClientScope versionList = new PathSetClientScope();
    }
}
