/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class LineOptionsClientScope
    {
        // FIELDS //

        protected internal static readonly LineOptionsClientScope versionList = new LineOptionsClientScope();
    }
}
