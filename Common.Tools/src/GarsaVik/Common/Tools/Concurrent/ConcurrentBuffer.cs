using System;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Common.Tools;

namespace GarsaVik.Common.Tools.Concurrent
{
    /// <summary>
    ///     Buffers <b>T</b> in memory until it hits <paramref name="bufferSize" /> or <paramref name="bufferLatency" />, then
    ///     raises the <paramref name="onOverFlow" />.
    /// </summary>
    /// <typeparam name="T">The type to buffer.</typeparam>
    [Serializable]
    public class ConcurrentBuffer<T> : DisposableResourceBase
    {
        /// <summary>
        /// Receives each drained batch on a Task.Factory task, so it runs off the thread that
        /// triggered the flush.
        /// </summary>
        private readonly Action<IEnumerable<T>> _onOverFlow; // Action taken when bufffer hits size or latency limits.
        /// <summary>
        /// Compared with the queue count after every add; a count at or above this value flushes at
        /// once.
        /// </summary>
        private readonly int _bufferSize; // Maximum number items allowed in buffer before _onOverFlow is raised.
        /// <summary>
        /// When null, only the size limit or disposal can cause a flush.
        /// </summary>
        private readonly TimeSpan? _bufferLatency; // Maximum amount of time before _onOverFlow is raised.
        private readonly ConcurrentQueue<T> _queue = new ConcurrentQueue<T>(); // Internal queue structure.

        /// <summary>
        /// Started by the first add and restarted by every flush, so it measures time since the
        /// last flush rather than since the last add.
        /// </summary>
        private readonly Stopwatch _stopWatch = new Stopwatch();
            // Stopwatch for calculating need to raise for when bufferLatency is set.

        private SpinLock _spinLock = new SpinLock(false); // SpinLock instance without thread owner tracking
        private NonOverlappingTimer WatchTimer; // Timer for raising event based on time latency.

        /// <summary>
        ///     Creates an instance of <see cref="ConcurrentBuffer{T}" />.
        /// </summary>
        /// <param name="onOverFlow">How to process when buffer is either full or old.</param>
        /// <param name="bufferSize">The maximum number of items in the buffer.</param>
        /// <param name="bufferLatency">The maximum amount of time before buffer timer triggers.</param>
        /// <param name="disableTimer">When true, no timer is used and the latency is only checked when items are added.</param>
        public ConcurrentBuffer(Action<IEnumerable<T>> onOverFlow, int bufferSize, TimeSpan? bufferLatency, bool disableTimer)
        {
            if (onOverFlow == null)
            {
                throw new ArgumentNullException(StoreConverterClientScope.FreeDatabase(3561));
            }

            _bufferSize = bufferSize;
            _bufferLatency = bufferLatency;
            _onOverFlow = onOverFlow;
            // A timer is created only when a latency is given and the timer is not disabled;
            // otherwise latency is checked only inside the add method.
            if (!disableTimer && bufferLatency.HasValue)
            {
                // Use timer for time based triggering.
                WatchTimer = new NonOverlappingTimer();
                WatchTimer.Elapsed += OnWatchTimerElapsed;
                TimeSpan latency = bufferLatency.Value;
                // The timer period is built from the same latency used by the add-time check.
                WatchTimer.ConnectBookmark(MenuItemSerializerClientScope.FreeDatabase(ref latency));
            }
        }

        /// <summary>
        ///     Method for processing and emptying buffer into <see cref="_onOverFlow" />.
        /// </summary>
        private void Flush()
        {
            var lockTaken = false;
            try
            {
                // Only one thread at a time drains the queue, so each item goes into exactly one
                // batch.
                VectorScopeClientScope.FreeDatabase(ref _spinLock, ref lockTaken); // lock here to prevent two events for being raised.
                if (lockTaken)
                {
                    //Dequeue all items into list.
                    var items = new List<T>();
                    T item;
                    // Items enqueued during the drain are also taken into this batch.
                    while (_queue.TryDequeue(out item))

                        items.Add(item);


                    // restart local time to current time.
                    _stopWatch.Restart();

                    // An empty drain raises no callback, so timer ticks on an idle buffer do
                    // nothing.
                    if (items.Any())
                    {
                        // The list is local to this flush, so the callback may keep it after the
                        // lock is released.
                        Task.Factory.StartNew(() => _onOverFlow(items));
                    }
                }
            }
            finally
            {
                // Unlock spinLock.
                if (lockTaken)
                {
                    _spinLock.Exit();
                }
            }
        }

        /// <summary>
        ///     Method handling adding of items to buffer.
        /// </summary>
        /// <param name="item">Instance to add to the buffer.</param>
        public void Add(T item)
        {
            _queue.Enqueue(item); //Add item to buffer.
            _stopWatch.Start(); //ensure that stopWatch is start.

            // Count is read after the enqueue, so a size of 10 flushes on the add that brings the
            // queue to 10 items.
            if (_queue.Count >= _bufferSize)
            {
                // check if we are full! 
                Flush(); // if we are full then raise _onOverFlow.
            }
            else
            {
                // check if we are over due based on time.
                if (WatchTimer != null) return;
                // This branch is reached only when no timer exists, so the latency is checked here
                // on each add.
                if (_bufferLatency.HasValue)

                {
                    TimeSpan elapsed = _stopWatch.Elapsed;
                    if (AspectFactoryClientScope.FreeDatabase(elapsed, _bufferLatency.Value))
                    {
                        // Raise _onOverFlow.
                        Flush();
                    }
                }
            }
        }


        private void OnWatchTimerElapsed(object sender, EventArgs e)
        {
            // Trigger of _onOverFlow by _bufferLantency.
            Flush();
        }

        /// <summary>
        /// Any items still queued are passed to the callback in one last batch.
        /// </summary>
        protected override void TestVector()
        {
            //Always empty the queue on disposal.
            Flush();
        }
    }
}
