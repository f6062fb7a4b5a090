using System;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// Starts a cancellable task on the default scheduler, as TaskContinuations.SortProcess
    /// does for plain tasks.
    /// </summary>
    public static class CancellableTaskFactoryExtensions
    {
        public static CancellableTask<TResult> FreeComponent<TResult>(this TaskFactory taskFactory, Func<TResult> function, Func<Task> cancel)
        {
            var task = new CancellableTask<TResult>(function, cancel);
            task.Start(TaskScheduler.Default);
            return task;
        }
    }
}
