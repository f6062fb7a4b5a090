/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    internal sealed class ProcessConverterClientScope
    {
        // FIELDS //

        protected internal static readonly ProcessConverterClientScope versionList = new ProcessConverterClientScope();
    }
}
