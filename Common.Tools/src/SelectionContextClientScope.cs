/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class SelectionContextClientScope
    {
        // FIELDS //

        internal static readonly SelectionContextClientScope versionList = new SelectionContextClientScope();
    }
}
