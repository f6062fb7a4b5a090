/*
 * Holds a shared instance plus a helper that reads the CurrencyID Guid of a trade account; a null
 * account throws NullReferenceException.
 */
namespace Common.Tools
{
    internal sealed class MenuItemCollectionClientScope
    {
        // FIELDS //

        protected internal static readonly MenuItemCollectionClientScope versionList = new MenuItemCollectionClientScope();

        internal static System.Guid FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.ITradeAccount versionList)
        {
            return versionList.CurrencyID;
        }
    }
}
