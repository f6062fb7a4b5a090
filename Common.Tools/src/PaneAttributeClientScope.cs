/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class PaneAttributeClientScope
    {
        // FIELDS //

        protected internal static readonly PaneAttributeClientScope versionList = new PaneAttributeClientScope();
    }
}
