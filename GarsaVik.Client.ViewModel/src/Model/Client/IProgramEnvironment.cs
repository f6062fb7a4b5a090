using System;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.MarketData;

namespace Model.Client
{
    /// <summary>
    /// The environment a program runs in, for the tester, the optimizer or program management: its
    /// instrument, period and chart, the controller that runs it, its quotes, trade processor,
    /// history, system log and event managers.
    /// </summary>
    public interface IProgramEnvironment : IDisposable
    {
        Guid InstrumentId { get; }

        Period Period { get; }

        IChart Chart { get; }

        IBarSeries BarSeries { get; }

        IExecutionController ExecutionController { get; }

        IProgramDataProvider ProgramDataProvider { get; }

        /// <summary>
        /// The quotes the environment subscribes to.
        /// </summary>
        IQuoteService Quotes { get; }

        IClientTradeProcessor TradeProcessor { get; }

        IClientHistoryPositionProcessor HistoryPositionProcessor { get; }

        ISystemLog SystemLog { get; }

        IEventManager EventManager { get; }

        IEventManager UIEventManager { get; }
        IInstrumentsProcessor InstrumentsProcessor { get; }
        IChartsManager ChartsManager { get; }
    }
}
