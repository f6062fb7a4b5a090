/*
 * Reads the MaxOrders limit of an ITradeCondition as an int, with no check or clamping applied
 * here.
 */
namespace Common.Tools
{
    internal sealed class ContextStackClientScope
    {
        protected internal static readonly ContextStackClientScope versionList;

        internal static int FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.ITradeCondition versionList)
        {
            return versionList.MaxOrders;
        }
    }
}
