/*
 * Account that adds a trade account type, a leverage factor and an enumerable of active positions.
 */
using System;
using System.Collections.Generic;

namespace GarsaVik.Common.Contracts.Client.Global.Trade
{
    public interface ITradeAccount : IAccount
    {
        Guid TradeAccountTypeID { get;}
        long Leverage { get; }
        IEnumerable<IPosition> ActivePositions { get; }
    }
}
