using System;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.Model.Client.Development.ProgramManagement
{
    /// <summary>
    /// Everything a running program takes from its host: account, instruments, time, series,
    /// log, trading and connection.
    /// </summary>
    public interface IProgramDataProvider
    {
        IAccount Account { get; }

        IInstrumentCollection Instrumnents { get; }

        ITimeProvider TimeProvider { get; }

        IBarSeriesFactory BarSeriesFactory { get; }

        ILogProvider LogProvider { get; }

        ExecutionMode ExecutionMode { get; }

        AppDomain MainAppDomain { get; }

        ITrade TradeProvider { get; }

        IConnectionProvider ConnectionProvider { get; }

        bool IsSelectedTradeAccount { get; }
    }
}
