/*
 * Holds a shared instance plus a helper that returns the ActivePositions sequence of a trade
 * account exactly as the account property yields it; a null account throws NullReferenceException
 * before anything is read.
 */
namespace Common.Tools
{
    using System.ComponentModel.Composition;

    using Microsoft.Win32;

    internal sealed class QueueTypeClientScope
    {
        // FIELDS //

        protected internal static readonly QueueTypeClientScope versionList = new QueueTypeClientScope();

        internal static System.Collections.Generic.IEnumerable<GarsaVik.Common.Contracts.Client.Global.Trade.IPosition> FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.ITradeAccount versionList)
        {
            return versionList.ActivePositions;
        }
    }
}
