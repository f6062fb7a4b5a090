/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class MenuItemTreeClientScope
    {
        // FIELDS //

        internal static readonly MenuItemTreeClientScope versionList = new MenuItemTreeClientScope();
    }
}
