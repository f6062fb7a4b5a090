using System;
using System.Threading;

namespace GarsaVik.Model.Client.Development.Threading
{
    public sealed class QueueActionPool : IActionPool
    {
        readonly Object _lockObject = new object();

        public Boolean Queue(Action action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                var gotLock = false;
                try
                {
                    Monitor.Enter(_lockObject, ref gotLock);
                    action();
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
