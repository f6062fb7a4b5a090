/*
 * Reads the Leverage of an ITradeAccount as a long, a whole number, unlike the decimal Balance
 * that BuilderStackClientScope reads.
 */
using System.ServiceModel;

namespace Common.Tools
{
    internal sealed class ConnectionEventArgsClientScope
    {
        protected internal static readonly ConnectionEventArgsClientScope versionList;

        internal static long FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.ITradeAccount versionList)
        {
            return versionList.Leverage;
        }
    }
}
