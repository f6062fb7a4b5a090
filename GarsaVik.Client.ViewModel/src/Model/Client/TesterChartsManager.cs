using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GarsaVik.Client.ViewModel;
using GarsaVik.Model.Client.Chart;

namespace Model.Client
{
    /// <summary>
    /// The charts manager of a test's environment: its one chart, on which a tool stays for the
    /// environment's life.
    /// </summary>
    public sealed class TesterChartsManager : IChartsManager
    {
        private IChart chart;

        public TesterChartsManager(IChart chart)
        {
            this.chart = chart;
        }

        /// <summary>
        /// Null for another chart's id.
        /// </summary>
        public IChart FindChart(Guid chartId)
        {
            return chartId == chart.Id ? chart : null;
        }

        public IChart NewChart(Guid chartId)
        {
            return chart;
        }

        public void AddChartTool(IChart chart, IChartTool tool)
        {
            if (!chart.ChartTools.Contains(tool))
                chart.AddTool(tool);
        }

        public void RemoveChartTool(IChart chart, IChartTool tool)
        {
            chart.RemoveTool(tool);
        }

        public void UpdateChartTool(IChart chart, IChartTool tool)
        {
            AddChartTool(chart, tool);
        }

        public void DeleteChart(IChart chart)
        {
            foreach (var tool in chart.ChartTools.ToArray())
                chart.RemoveTool(tool);
        }

        /// <summary>
        /// The chart changed: it is the one the manager gives from now on.
        /// </summary>
        public void StoreChart(IChart chart)
        {
            this.chart = chart;
        }
    }

    /// <summary>
    /// The event manager of the tester's windows: a message published is queued and delivered on the
    /// synchronization context it was made on (at once when it has none); DeliverQueued delivers
    /// all that are queued.
    /// </summary>
    public sealed class TesterUiEventManager : IUiEventManager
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

        public void DeliverQueued()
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
                DeliverQueued();
            else
                context.Post(state => DeliverQueued(), null);
        }
    }
}
