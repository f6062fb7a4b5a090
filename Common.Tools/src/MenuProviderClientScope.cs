/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class MenuProviderClientScope
    {
        // FIELDS //

        protected internal static readonly MenuProviderClientScope versionList = new MenuProviderClientScope();
    }
}
