/*
 * Reads the Balance of an ITradeAccount and returns it unchanged as a decimal.
 */
namespace Common.Tools
{
    internal sealed class BuilderStackClientScope
    {
        protected internal static readonly BuilderStackClientScope versionList;

        internal static decimal FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.ITradeAccount versionList)
        {
            return versionList.Balance;
        }
    }
}
