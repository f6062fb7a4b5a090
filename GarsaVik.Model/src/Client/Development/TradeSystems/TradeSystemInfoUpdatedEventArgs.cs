/*
 * Event data carrying a TradeSystemInfo and the InfoUpdateType of the update; both are readonly
 * public fields set once by the constructor, like IndicatorInfoUpdatedEventArgs.
 */
using System;
using GarsaVik.Model.Client.Development.Indicators;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.Model.Client.Development.TradeSystems
{
    public sealed class TradeSystemInfoUpdatedEventArgs:EventArgs
    {
        public readonly TradeSystemInfo Info;
        public readonly InfoUpdateType  Type;

        public TradeSystemInfoUpdatedEventArgs(TradeSystemInfo info, InfoUpdateType type)
        {
            Info = info;
            Type = type;
        }
    }
}
