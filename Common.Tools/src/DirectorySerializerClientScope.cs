/*
 * Reads the Lots of a trade IPosition as a decimal, so fractional lot amounts pass through
 * unchanged.
 */
namespace Common.Tools
{
    internal sealed class DirectorySerializerClientScope
    {
        protected internal static readonly DirectorySerializerClientScope versionList;

        internal static decimal FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.IPosition versionList)
        {
            return versionList.Lots;
        }
    }
}
