/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class SelectionTypeClientScope
    {
        // FIELDS //

        internal static readonly SelectionTypeClientScope versionList = new SelectionTypeClientScope();
    }
}
