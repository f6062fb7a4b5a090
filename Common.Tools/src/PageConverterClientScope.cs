/*
 * Holds a shared instance plus a helper that takes a Stream and returns a long; every call raises
 * NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class PageConverterClientScope
    {
        // FIELDS //

        protected internal static readonly PageConverterClientScope versionList = new PageConverterClientScope();

        internal static long FreeDatabase(System.IO.Stream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
