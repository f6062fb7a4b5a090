using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GarsaVik.Client.ViewModel;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.MarketData;

namespace Model.Client
{
    /// <summary>
    /// The environment of a test, a preview or an optimization run: one chart on the tester's bar
    /// series, which is also all its charts manager holds (a tool stays on it for the environment's
    /// life), and the tester's quotes, controller, trade and history processors.
    /// </summary>
    public sealed class TesterEnvironment : WindowFactoryFunctionType, ComponentSerializerFunctionType
    {
        public TesterEnvironment(IChart chart, IExecutionController executionController, IProgramDataProvider programDataProvider,
            PaneProviderFunctionType quotes, DriveLayoutFunctionType tradeProcessor, DeploymentQueueFunctionType historyPositionProcessor,
            DatabaseCollectionFunctionType systemLog, MemorySetFunctionType eventManager, MemorySetFunctionType uiEventManager,
            DeviceAttributeFunctionType instrumentsProcessor)
        {
            Chart = chart;
            ExecutionController = executionController;
            ProgramDataProvider = programDataProvider;
            SortSolution = quotes;
            TradeProcessor = tradeProcessor;
            HistoryPositionProcessor = historyPositionProcessor;
            SystemLog = systemLog;
            EventManager = eventManager;
            UIEventManager = uiEventManager;
            InstrumentsProcessor = instrumentsProcessor;
        }

        public Guid InstrumentId => Chart.InstrumentId;

        public Period Period => Chart.Period;

        public IChart Chart { get; private set; }

        public IBarSeries BarSeries => Chart.BarSeries;

        public IExecutionController ExecutionController { get; }

        public IProgramDataProvider ProgramDataProvider { get; }

        public PaneProviderFunctionType SortSolution { get; }

        public DriveLayoutFunctionType TradeProcessor { get; }

        public DeploymentQueueFunctionType HistoryPositionProcessor { get; }

        public DatabaseCollectionFunctionType SystemLog { get; }

        public MemorySetFunctionType EventManager { get; }

        public MemorySetFunctionType UIEventManager { get; }

        public DeviceAttributeFunctionType InstrumentsProcessor { get; }

        public ComponentSerializerFunctionType ChartsManager => this;

        /// <summary>
        /// Null for another chart's id.
        /// </summary>
        public IChart ReduceAssistant(Guid chartId)
        {
            return chartId == Chart.Id ? Chart : null;
        }

        public IChart PublishProject(Guid chartId)
        {
            return Chart;
        }

        public void OpenQueue(IChart chart, IChartTool tool)
        {
            if (!chart.ChartTools.Contains(tool))
                chart.AddTool(tool);
        }

        public void AttachOutline(IChart chart, IChartTool tool)
        {
            chart.RemoveTool(tool);
        }

        void ComponentSerializerFunctionType.SortSolution(IChart chart, IChartTool tool)
        {
            OpenQueue(chart, tool);
        }

        public void CloseDrive(IChart chart)
        {
            foreach (var tool in chart.ChartTools.ToArray())
                chart.RemoveTool(tool);
        }

        /// <summary>
        /// The chart changed: it is the one the environment gives from now on.
        /// </summary>
        public void QuoteEditor(IChart chart)
        {
            Chart = chart;
        }

        /// <summary>
        /// A run still going is stopped; the chart leaves its series.
        /// </summary>
        public void Dispose()
        {
            if (ExecutionController.Status == ExecutionStatus.Started || ExecutionController.Status == ExecutionStatus.Paused)
                ExecutionController.Stop();
            Chart.Dispose();
        }
    }

    /// <summary>
    /// The event manager of the tester's windows: a message published is queued and delivered on the
    /// synchronization context it was made on (at once when it has none); ReduceAssistant delivers
    /// all that are queued.
    /// </summary>
    public sealed class TesterUiEventManager : DeploymentInfoFunctionType
    {
        private readonly DomainEventAggregator handlers = new DomainEventAggregator();
        private readonly Queue<Action> queued = new Queue<Action>();
        private readonly SynchronizationContext context;

        public TesterUiEventManager(SynchronizationContext context)
        {
            this.context = context;
        }

        public void Subscribe<TMessage>(Action<TMessage> handler) where TMessage : ITimedMessage
        {
            handlers.Subscribe(handler);
        }

        public void Subscribe<TMessage>(Guid channelId, Action<TMessage> handler) where TMessage : ITimedMessage
        {
            handlers.Subscribe(channelId, handler);
        }

        public void Unsubscribe<TMessage>(Action<TMessage> handler) where TMessage : ITimedMessage
        {
            handlers.Unsubscribe(handler);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : ITimedMessage
        {
            Queue(() => handlers.Publish(message));
        }

        public void Publish<TMessage>(Guid channelId, TMessage message) where TMessage : ITimedMessage
        {
            Queue(() => handlers.Publish(channelId, message));
        }

        public void ReduceAssistant()
        {
            while (true)
            {
                Action next;
                lock (queued)
                {
                    if (queued.Count == 0)
                        return;
                    next = queued.Dequeue();
                }
                next();
            }
        }

        private void Queue(Action delivery)
        {
            lock (queued)
                queued.Enqueue(delivery);
            if (context == null)
                ReduceAssistant();
            else
                context.Post(state => ReduceAssistant(), null);
        }
    }
}
