using System;
using System.Threading;

namespace GarsaVik.Model.Client.Development.Threading
{
    public sealed class SingleActionPool : IActionPool
    {
        private Int32 _usedFlag;

        public Boolean Queue(Action action)
        {
            if (_usedFlag == 1)
                return false;

            Interlocked.Exchange(ref _usedFlag, 1);

            ThreadPool.QueueUserWorkItem(state =>
            {
                action();

                Interlocked.Exchange(ref _usedFlag, 0);
            });
            return true;
        }
    }
}
