using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// Runs its tasks one at a time, in the order they were queued, on the thread pool.
    /// </summary>
    internal sealed class SerialTaskScheduler : TaskScheduler
    {
        private readonly Queue<Task> tasks = new Queue<Task>();
        private bool running;

        protected override void QueueTask(Task task)
        {
            lock (tasks)
            {
                tasks.Enqueue(task);
                if (running)
                {
                    return;
                }
                running = true;
            }
            ThreadPool.UnsafeQueueUserWorkItem(RunQueued, null);
        }

        private void RunQueued(object state)
        {
            while (true)
            {
                Task task;
                lock (tasks)
                {
                    if (tasks.Count == 0)
                    {
                        running = false;
                        return;
                    }
                    task = tasks.Dequeue();
                }
                TryExecuteTask(task);
            }
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
        {
            return false;
        }

        protected override IEnumerable<Task> GetScheduledTasks()
        {
            lock (tasks)
            {
                return tasks.ToArray();
            }
        }
    }
}
