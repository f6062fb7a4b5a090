/*
 * Holds one static WCF IClientChannel slot, explicitly set to null.
 */
namespace Common.Tools
{
    using System.ServiceModel;

    internal sealed class ToolboxLayoutClientScope
    {
        // FIELDS //

        internal static IClientChannel versionList = null;
    }
}
