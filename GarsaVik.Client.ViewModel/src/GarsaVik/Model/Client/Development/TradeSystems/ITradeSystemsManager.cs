using System;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.Model.Client.Development.TradeSystems
{
    /// <summary>
    /// The trade systems known to the terminal, and the changes to them.
    /// </summary>
    public interface ITradeSystemsManager
    {
        global::Model.IReadOnlyKeyedList<TradeSystemInfo> TradeSystemInfos { get; }

        event EventHandler<TradeSystemInfoUpdatedEventArgs> TradeSystemInfoUpdated;

        void UpdateTradeSystemInfo(TradeSystemInfo info, InfoUpdateType type);

        void RemoveTradeSystemInfo(TradeSystemInfo info);
    }
}
