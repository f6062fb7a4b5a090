using System;

namespace GarsaVik.Model.Client.Development.ProgramManagement.Trade
{
    /// <summary>
    /// The host side of a trade system's <see cref="GarsaVik.Model.Programming.TradeSystems.ITrade"/>.
    /// </summary>
    public interface ITradeProvider
    {
        Guid StrategyId { get; set; }

        string StrategyName { get; set; }

        event EventHandler<PositionChangedEventArgs> PositionChanged;
    }
}
