/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PaneTokenClientScope
    {
        // FIELDS //

        protected internal static readonly PaneTokenClientScope versionList = new PaneTokenClientScope();
    }
}
