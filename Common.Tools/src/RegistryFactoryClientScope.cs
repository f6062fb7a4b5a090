/*
 * Holds one static object array slot, explicitly set to null.
 */
namespace Common.Tools
{
    internal sealed class RegistryFactoryClientScope
    {
        // FIELDS //

        internal static object[] versionList = null;
    }
}
