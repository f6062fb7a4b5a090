/*
 * Reads the Margin of a trade IPosition and returns it as a decimal, with no rounding or
 * conversion applied here.
 */
using System.Security.Principal;

namespace Common.Tools
{
    internal sealed class AssistantScopeClientScope
    {
        protected internal static readonly AssistantScopeClientScope versionList;

        internal static decimal FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.IPosition versionList)
        {
            return versionList.Margin;
        }
    }
}
