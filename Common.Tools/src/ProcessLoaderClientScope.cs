/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ProcessLoaderClientScope
    {
        // FIELDS //

        protected internal static readonly ProcessLoaderClientScope versionList = new ProcessLoaderClientScope();
    }
}
