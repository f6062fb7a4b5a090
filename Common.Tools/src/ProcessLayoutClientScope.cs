/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ProcessLayoutClientScope
    {
        // FIELDS //

        protected internal static readonly ProcessLayoutClientScope versionList = new ProcessLayoutClientScope();
    }
}
