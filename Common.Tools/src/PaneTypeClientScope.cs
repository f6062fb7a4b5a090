/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PaneTypeClientScope
    {
        // FIELDS //

        protected internal static readonly PaneTypeClientScope versionList = new PaneTypeClientScope();
    }
}
