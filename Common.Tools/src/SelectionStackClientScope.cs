/*
 * Holds a shared instance plus a helper that reads the ShortPositionSwap decimal of a trade
 * condition; XmlFileFactoryClientScope reads that condition's InstrumentID.
 */
namespace Common.Tools
{
    internal sealed class SelectionStackClientScope
    {
        // FIELDS //

        protected internal static readonly SelectionStackClientScope versionList = new SelectionStackClientScope();

        internal static decimal FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.ITradeCondition versionList)
        {
            return versionList.ShortPositionSwap;
        }
    }
}
