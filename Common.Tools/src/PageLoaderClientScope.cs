/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PageLoaderClientScope
    {
        // FIELDS //

        protected internal static readonly PageLoaderClientScope versionList = new PageLoaderClientScope();
    }
}
