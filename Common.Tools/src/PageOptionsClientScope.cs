/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PageOptionsClientScope
    {
        // FIELDS //

        internal static readonly PageOptionsClientScope versionList = new PageOptionsClientScope();
    }
}
