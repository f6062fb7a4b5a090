/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class MenuItemContextClientScope
    {
        // FIELDS //

        protected internal static readonly MenuItemContextClientScope versionList = new MenuItemContextClientScope();
    }
}
