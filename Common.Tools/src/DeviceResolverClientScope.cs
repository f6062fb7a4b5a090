/*
 * Reads the Price of a trade IPosition as a decimal, unlike the double tick price that
 * ConfigEventArgsClientScope returns.
 */
namespace Common.Tools
{
    internal sealed class DeviceResolverClientScope
    {
        protected internal static readonly DeviceResolverClientScope versionList;

        internal static decimal FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.IPosition versionList)
        {
            return versionList.Price;
        }
    }
}
