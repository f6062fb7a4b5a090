/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PageLayoutClientScope
    {
        // FIELDS //

        protected internal static readonly PageLayoutClientScope versionList = new PageLayoutClientScope();
    }
}
