using System;
using System.Threading;
using System.Threading.Tasks;

namespace Client.DataLayer
{
    /// <summary>
    /// Starts repository work on the thread pool.
    /// </summary>
    internal static class InventoryOptions
    {
        public static Task<T> RunAsync<T>(CancellationToken cancellationToken, Func<T> func)
        {
            return Task.Factory.StartNew(func, cancellationToken, TaskCreationOptions.None, TaskScheduler.Default);
        }

        public static Task RunAsync(CancellationToken cancellationToken, Action action)
        {
            return Task.Factory.StartNew(action, cancellationToken, TaskCreationOptions.None, TaskScheduler.Default);
        }
    }
}
