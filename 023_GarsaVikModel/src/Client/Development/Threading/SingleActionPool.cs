using System;
using System.Threading;

namespace GarsaVik.Model.Client.Development.Threading
{
    public sealed class SingleActionPool : IActionPool
    {
        private Int32 _usedFlag;

        public Boolean Queue(Action action)
        {
            // Checking and taking the flag in one step, so two callers cannot both start an action.
            if (Interlocked.CompareExchange(ref _usedFlag, 1, 0) == 1)
                return false;

            ThreadPool.QueueUserWorkItem(state =>
            {
                action();

                Interlocked.Exchange(ref _usedFlag, 0);
            });
            return true;
        }
    }
}
