/*
 * Hands a decimal to PriceTypeUtils.ToPriceType and returns the resulting PriceType, so the
 * conversion rules are the ones that helper applies.
 */
using System.Security.Principal;

namespace Common.Tools
{
    internal sealed class FileTableClientScope
    {
        internal static readonly FileTableClientScope versionList;

        internal static GarsaVik.Common.Infrastructure.Interfaces.Tick.PriceType FreeDatabase(decimal versionList)
        {
            return GarsaVik.Common.Infrastructure.Interfaces.Tick.PriceTypeUtils.ToPriceType(versionList);
        }
    }
}
