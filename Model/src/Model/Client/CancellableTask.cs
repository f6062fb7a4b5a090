using System;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// A task whose server operation can be cancelled: FreeDatabase starts the cancellation.
    /// </summary>
    public sealed class CancellableTask<TResult> : Task<TResult>
    {
        private readonly Func<Task> cancel;

        public CancellableTask(Func<TResult> function, Func<Task> cancel)
            : base(function)
        {
            this.cancel = cancel;
        }

        public Task FreeDatabase()
        {
            return cancel();
        }
    }
}
