/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PathStreamClientScope
    {
        protected internal static readonly PathStreamClientScope versionList = new PathStreamClientScope();
    }
}
