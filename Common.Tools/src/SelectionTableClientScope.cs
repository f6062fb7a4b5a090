/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class SelectionTableClientScope
    {
        // FIELDS //

        internal static readonly SelectionTableClientScope versionList = new SelectionTableClientScope();
    }
}
