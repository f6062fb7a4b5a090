/*
 * Holds one static IFreeAccessContract reference, explicitly set to null.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts.Client.Global;

    internal sealed class ViewAttributeClientScope
    {
        // FIELDS //

        internal static IFreeAccessContract versionList = null;
    }
}
