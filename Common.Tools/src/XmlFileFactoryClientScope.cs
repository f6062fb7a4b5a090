/*
 * Holds a shared instance plus a helper that reads the InstrumentID Guid of a trade condition;
 * SelectionStackClientScope reads the same condition's ShortPositionSwap.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    internal sealed class XmlFileFactoryClientScope
    {
        // FIELDS //

        protected internal static readonly XmlFileFactoryClientScope versionList = new XmlFileFactoryClientScope();

        internal static System.Guid FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.ITradeCondition versionList)
        {
            return versionList.InstrumentID;
        }
    }
}
