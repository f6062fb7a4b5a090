using System;
using System.Collections.Concurrent;
using System.Threading;

namespace GarsaVik.Model.Client.Development.Threading
{
    /// <summary>
    /// Every queued action gets its own thread-pool work item, and Queue never refuses one.
    /// </summary>
    public sealed class QueueActionPool : IActionPool
    {
        readonly Object _lockObject = new object();
        readonly ConcurrentQueue<Action> _actions = new ConcurrentQueue<Action>();

        public Boolean Queue(Action action)
        {
            // The action is enqueued before its work item is scheduled. Work items and actions
            // stay equal in number, so each action runs once.
            _actions.Enqueue(action);
            ThreadPool.QueueUserWorkItem(state =>
            {
                var gotLock = false;
                try
                {
                    // The ref flag lets finally release the lock only when it was taken.
                    Monitor.Enter(_lockObject, ref gotLock);
                    // Whichever work item gets the lock runs the oldest queued action, so actions
                    // run one at a time in the order they were queued.
                    Action next;
                    if (_actions.TryDequeue(out next))
                        next();
                }
                finally
                {
                    if (gotLock)
                        Monitor.Exit(_lockObject);
                }
            });

            return true;
        }
    }
}
