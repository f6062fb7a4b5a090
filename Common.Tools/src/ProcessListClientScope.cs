/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ProcessListClientScope
    {
        // FIELDS //

        protected internal static readonly ProcessListClientScope versionList = new ProcessListClientScope();
    }
}
