/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ProcessStreamClientScope
    {
        // FIELDS //

        internal static readonly ProcessStreamClientScope versionList = new ProcessStreamClientScope();
    }
}
