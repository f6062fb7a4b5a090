using System;
using System.Threading;
using System.Threading.Tasks;

namespace GarsaVik.Model.Client.Development.Threading
{
    public sealed class SingleActionPool : IActionPool
    {
        /// <summary>
        /// Holds 1 while an action runs. Every Queue call in that time returns false and its action
        /// is dropped.
        /// </summary>
        private Int32 _usedFlag;

        public Boolean Queue(Action action)
        {
            // Checking and taking the flag in one step, so two callers cannot both start an action.
            if (Interlocked.CompareExchange(ref _usedFlag, 1, 0) == 1)
                return false;

            // The action runs on the scheduler of the task that queues it, the thread pool's outside
            // any: the tester's controller plays a tick in a task of its own scheduler and so waits for
            // the program handlers the tick queued.
            Task.Factory.StartNew(() =>
            {
                action();

                // The flag is cleared only after the action returns.
                Interlocked.Exchange(ref _usedFlag, 0);
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Current);
            return true;
        }
    }
}
