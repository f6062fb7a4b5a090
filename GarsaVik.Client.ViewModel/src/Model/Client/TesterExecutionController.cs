using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.MarketData;

namespace Model.Client
{
    /// <summary>
    /// The tester's execution controller and its clock: plays the modelled ticks on a worker thread,
    /// with a pause of 1024 / Speed - 1 milliseconds after each (none at the optimizer's 1024), up to
    /// the test's end. Each tick moves the clock, goes to the tester's market and then to the bar
    /// series, and the count of ticks played is published on the instrument's channel once the
    /// program handlers that the tick queued have run, so that a run gives the same trades at any
    /// speed. Started, Paused and the resumed Started are raised where they are asked for; Stopped
    /// and a new day of the clock on the thread that started the run.
    /// </summary>
    public sealed class TesterExecutionController : IExecutionController, IServerTime, IDisposable
    {
        private readonly TesterQuotes quotes;
        private readonly TesterBarSeriesFactory barSeriesFactory;
        private readonly TesterMarket market;
        private readonly IEventManager eventManager;
        private readonly Guid instrumentId;
        private readonly DateTime testTo;
        private readonly Action onStopped;
        private readonly ManualResetEventSlim running = new ManualResetEventSlim(true);
        private readonly HandlersScheduler handlers = new HandlersScheduler();
        private SynchronizationContext context;
        private volatile bool stopping;
        private DateTime time;

        public TesterExecutionController(TesterQuotes quotes, TesterBarSeriesFactory barSeriesFactory, TesterMarket market, IEventManager eventManager,
            Guid instrumentId, DateTime from, DateTime testTo, Action onStopped)
        {
            this.quotes = quotes;
            this.barSeriesFactory = barSeriesFactory;
            this.market = market;
            this.eventManager = eventManager;
            this.instrumentId = instrumentId;
            this.testTo = testTo;
            this.onStopped = onStopped;
            time = from;
            Speed = 1;
        }

        public ExecutionStatus Status { get; private set; }

        public int Speed { get; set; }

        public event EventHandler StatusChanged;

        public event EventHandler NewDay;

        public DateTime LastTickTime => time;

        public DateTime GetServerTime()
        {
            return time;
        }

        public void Start()
        {
            Start(quotes.GetModelledTicks());
        }

        public void Start(Tick[] ticks)
        {
            context = SynchronizationContext.Current;
            stopping = false;
            running.Set();
            SetStatus(ExecutionStatus.Started, false);
            new Thread(() =>
            {
                var run = new Task(() => Run(ticks));
                run.RunSynchronously(handlers);
                run.Wait();
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            stopping = true;
            running.Set();
            handlers.Release();
        }

        public void Pause()
        {
            if (Status != ExecutionStatus.Started)
                return;
            running.Reset();
            SetStatus(ExecutionStatus.Paused, false);
        }

        public void Resume()
        {
            if (Status != ExecutionStatus.Paused)
                return;
            SetStatus(ExecutionStatus.Started, false);
            running.Set();
        }

        /// <summary>
        /// A run still going stops.
        /// </summary>
        public void Dispose()
        {
            if (Status == ExecutionStatus.Started || Status == ExecutionStatus.Paused)
                Stop();
        }

        private void Run(Tick[] ticks)
        {
            ulong count = 0;
            double bid = 0, ask = 0;
            for (var i = 0; i < ticks.Length && ticks[i].Time < testTo; count++)
            {
                running.Wait();
                if (stopping)
                    break;
                var previous = time;
                time = ticks[i].Time;
                var tick = new List<Tick>();
                while (i < ticks.Length && ticks[i].Time == time)
                    tick.Add(ticks[i++]);
                if (time.Date != previous.Date)
                    Post(NewDay);
                bid = tick.LastOrDefault(q => q.Type == PriceType.Bid)?.Price ?? bid;
                ask = tick.LastOrDefault(q => q.Type == PriceType.Ask)?.Price ?? ask;
                market.OnQuotes(instrumentId, time, bid, ask);
                foreach (var quote in tick)
                    barSeriesFactory.Add(quote);
                handlers.Wait(() => stopping);
                eventManager.Publish(instrumentId, new TicksTestedEvent(count + 1));
                var delay = 1024 / Math.Max(1, Speed) - 1;
                if (delay > 0)
                    Thread.Sleep(delay);
            }
            if (!stopping)
                time = testTo;
            eventManager.Publish(instrumentId, new TicksTestedEvent(count));
            SetStatus(ExecutionStatus.Stopped, true);
        }

        private void SetStatus(ExecutionStatus status, bool post)
        {
            Status = status;
            if (!post)
            {
                StatusChanged?.Invoke(this, EventArgs.Empty);
                return;
            }
            Post(StatusChanged);
            if (onStopped != null)
                Post((sender, args) => onStopped());
        }

        /// <summary>
        /// The scheduler the run plays its ticks in: the tasks queued on it (the program handlers that
        /// a tick queues) run on the thread pool, and the run waits until none is left.
        /// </summary>
        private sealed class HandlersScheduler : TaskScheduler
        {
            private readonly object gate = new object();
            private int pending;

            /// <summary>
            /// Waits until the tasks queued have run, or until released and stopped.
            /// </summary>
            public void Wait(Func<bool> stopped)
            {
                lock (gate)
                {
                    while (pending > 0 && !stopped())
                        Monitor.Wait(gate);
                }
            }

            public void Release()
            {
                lock (gate)
                    Monitor.PulseAll(gate);
            }

            protected override void QueueTask(Task task)
            {
                lock (gate)
                    pending++;
                ThreadPool.UnsafeQueueUserWorkItem(state =>
                {
                    TryExecuteTask(task);
                    lock (gate)
                    {
                        pending--;
                        Monitor.PulseAll(gate);
                    }
                }, null);
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
            {
                return TryExecuteTask(task);
            }

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                return Enumerable.Empty<Task>();
            }
        }

        private void Post(EventHandler handler)
        {
            if (handler == null)
                return;
            if (context == null)
                handler(this, EventArgs.Empty);
            else
                context.Post(state => handler(this, EventArgs.Empty), null);
        }
    }
}
