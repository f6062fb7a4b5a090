using System;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.MarketData;

namespace Model.Client
{
    /// <summary>
    /// An environment made of the parts given. Disposing it releases its controller and its data
    /// provider, and its chart, which leaves the charts manager given.
    /// </summary>
    internal sealed class ProgramEnvironment : IProgramEnvironment
    {
        public ProgramEnvironment(Guid instrumentId, Period period, IChart chart, IBarSeries barSeries, IExecutionController executionController,
            IProgramDataProvider programDataProvider, IQuoteService quotes, IClientTradeProcessor tradeProcessor,
            IClientHistoryPositionProcessor historyPositionProcessor, ISystemLog systemLog, IEventManager eventManager,
            IEventManager uiEventManager, IInstrumentsProcessor instrumentsProcessor, IChartsManager chartsManager)
        {
            InstrumentId = instrumentId;
            Period = period;
            Chart = chart;
            BarSeries = barSeries;
            ExecutionController = executionController;
            ProgramDataProvider = programDataProvider;
            Quotes = quotes;
            TradeProcessor = tradeProcessor;
            HistoryPositionProcessor = historyPositionProcessor;
            SystemLog = systemLog;
            EventManager = eventManager;
            UIEventManager = uiEventManager;
            InstrumentsProcessor = instrumentsProcessor;
            ChartsManager = chartsManager;
        }

        public Guid InstrumentId { get; }

        public Period Period { get; }

        public IChart Chart { get; }

        public IBarSeries BarSeries { get; }

        public IExecutionController ExecutionController { get; }

        public IProgramDataProvider ProgramDataProvider { get; }

        public IQuoteService Quotes { get; }

        public IClientTradeProcessor TradeProcessor { get; }

        public IClientHistoryPositionProcessor HistoryPositionProcessor { get; }

        public ISystemLog SystemLog { get; }

        public IEventManager EventManager { get; }

        public IEventManager UIEventManager { get; }

        public IInstrumentsProcessor InstrumentsProcessor { get; }

        public IChartsManager ChartsManager { get; }

        public void Dispose()
        {
            (ExecutionController as IDisposable)?.Dispose();
            (ProgramDataProvider as IDisposable)?.Dispose();
            if (Chart == null)
                return;
            ChartsManager?.DeleteChart(Chart);
            Chart.Dispose();
        }
    }
}
