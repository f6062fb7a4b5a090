/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class SelectionLayoutClientScope
    {
        // FIELDS //

        protected internal static readonly SelectionLayoutClientScope versionList = new SelectionLayoutClientScope();
    }
}
