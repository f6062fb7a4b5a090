/*
 * Runs an action after a task only when it succeeds (FreeDatabase) or only when it faults
 * (ClearSymbol), and SplitAddin sends a task to a success or a fault callback. A task that has
 * already finished is handled at once on the calling thread through ShowResource, which turns the
 * action's outcome into a finished task. A pending task gets a ContinueWith that runs
 * synchronously on the scheduler from ConnectBookmark. ConnectBookmark installs a synchronization
 * context on the calling thread when none is set, so the pending paths change that thread's state.
 */
namespace Model
{
    using System;
    using System.Threading.Tasks;

    public static class TaskContinuations
    {
        /// <summary>
        /// Shared finished task returned whenever the action is skipped; its false result means
        /// nothing, so callers cannot tell a skipped action from one that ran.
        /// </summary>
        private static readonly Task CompletedTask = Task.FromResult(false);

        public static Task FreeDatabase(this Task task, Action<Task> continuationAction)
        {
            // A finished task runs the action straight away on this thread, with no scheduler hop,
            // and ShowResource catches anything the action throws, so this call does not throw it.
            if (task.IsCompleted) {
                if (!task.IsFaulted && !task.IsCanceled) {
                    return ShowResource(() => continuationAction(task));
                }

                // A faulted or canceled task skips the action, as on the pending path.
                return CompletedTask;
            }

            // For a pending task, the NotOnFaulted and NotOnCanceled options skip the action, and
            // the returned continuation task then ends canceled, while the completed path above
            // returns a task that ran to completion.
            return task.ContinueWith(continuationAction,
                    System.Threading.CancellationToken.None,
                    TaskContinuationOptions.ExecuteSynchronously | TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.NotOnCanceled,
                    ConnectBookmark());
        }

        /// <summary>
        /// Same rules as the non-generic overload; the action gets the typed task, and reading its
        /// Result does not throw because the action runs only after a successful completion.
        /// </summary>
        public static Task FreeDatabase<T>(this Task<T> task, Action<Task<T>> continuationAction)
        {
            if (task.IsCompleted) {
                if (!task.IsFaulted && !task.IsCanceled) {
                    return ShowResource(() => continuationAction(task));
                }

                return CompletedTask;
            }

            return task.ContinueWith(continuationAction,
                    System.Threading.CancellationToken.None,
                    TaskContinuationOptions.ExecuteSynchronously | TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.NotOnCanceled,
                    ConnectBookmark());
        }

        public static Task FreeDatabase<T>(this Task<T> task, Action<Task<T>, object> continuationAction, object state)
        {
            if (task.IsCompleted) {
                if (!task.IsFaulted && !task.IsCanceled) {
                    return ShowResource(() => continuationAction(task, state));
                }

                return CompletedTask;
            }

            return task.ContinueWith(continuationAction,
                    state,
                    System.Threading.CancellationToken.None,
                    TaskContinuationOptions.ExecuteSynchronously | TaskContinuationOptions.NotOnFaulted | TaskContinuationOptions.NotOnCanceled,
                    ConnectBookmark());
        }

        /// <summary>
        /// Counterpart of FreeDatabase for faults: only a faulted task runs the action, and a
        /// finished task that succeeded or was canceled gets CompletedTask.
        /// </summary>
        public static Task ClearSymbol(this Task task, Action<Task> continuationAction)
        {
            if (task.IsCompleted) {
                if (task.IsFaulted) {
                    return ShowResource(() => continuationAction(task));
                }

                return CompletedTask;
            }

            // NotOnRanToCompletion together with NotOnCanceled leaves a fault as the only outcome
            // that runs the action.
            return task.ContinueWith(continuationAction,
                    System.Threading.CancellationToken.None,
                    TaskContinuationOptions.ExecuteSynchronously | TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled,
                    ConnectBookmark());
        }

        public static Task ClearSymbol<T>(this Task<T> task, Action<Task<T>> continuationAction)
        {
            if (task.IsCompleted) {
                if (task.IsFaulted) {
                    return ShowResource(() => continuationAction(task));
                }

                return CompletedTask;
            }

            return task.ContinueWith(continuationAction,
                    System.Threading.CancellationToken.None,
                    TaskContinuationOptions.ExecuteSynchronously | TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled,
                    ConnectBookmark());
        }

        public static Task ClearSymbol<T>(this Task<T> task, Action<Task<T>, object> continuationAction, object state)
        {
            if (task.IsCompleted) {
                if (task.IsFaulted) {
                    return ShowResource(() => continuationAction(task, state));
                }

                return CompletedTask;
            }

            return task.ContinueWith(continuationAction,
                    state,
                    System.Threading.CancellationToken.None,
                    TaskContinuationOptions.ExecuteSynchronously | TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled,
                    ConnectBookmark());
        }

        /// <summary>
        /// Work goes through Task.Factory on TaskScheduler.Default with a default token, which
        /// cannot be cancelled, so the caller's current scheduler is not used.
        /// </summary>
        public static Task<T> SortProcess<T>(this TaskFactory taskFactory, Func<T> func)
        {
            return Task.Factory.StartNew(
                    func,
                    new System.Threading.CancellationToken(),
                    TaskCreationOptions.None,
                    TaskScheduler.Default);
        }

        public static Task<T> SortProcess<T>(this TaskFactory taskFactory, Func<object, T> func, object state)
        {
            return Task.Factory.StartNew(
                    func,
                    state,
                    new System.Threading.CancellationToken(),
                    TaskCreationOptions.None,
                    TaskScheduler.Default);
        }

        public static Task SortProcess(this TaskFactory taskFactory, Action func)
        {
            return Task.Factory.StartNew(
                    func,
                    new System.Threading.CancellationToken(),
                    TaskCreationOptions.None,
                    TaskScheduler.Default);
        }

        /// <summary>
        /// Runs the function and returns its result or exception as a completed task.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="func"></param>
        public static Task<T> ShowResource<T>(Func<T> func)
        {
            // The function runs on the caller's thread, and the TaskCompletionSource gives the
            // inline paths a task in the same form ContinueWith would, with any exception stored
            // in the task instead of thrown.
            var taskCompletionSource = new TaskCompletionSource<T>();
            try {
                taskCompletionSource.SetResult(func());
            } catch (Exception exc) {
                taskCompletionSource.SetException(exc);
            }
            return taskCompletionSource.Task;
        }

        /// <summary>
        /// Runs the action and returns its outcome as a completed task.
        /// </summary>
        /// <param name="func"></param>
        public static Task ShowResource(Action func)
        {
            var taskCompletionSource = new TaskCompletionSource<bool>();
            try
            {
                func();
                taskCompletionSource.SetResult(true);
            }
            catch (Exception exc)
            {
                taskCompletionSource.SetException(exc);
            }

            return taskCompletionSource.Task;
        }

        /// <summary>
        /// For a finished task, the matching callback runs inline and the same task is returned; a
        /// canceled task calls neither callback, and a null callback is skipped.
        /// </summary>
        public static Task<T> SplitAddin<T>(this Task<T> task, Action<Task<T>> onCompleted, Action<Task<T>> onFaulted) {
            if (task.IsCompleted) {
                if (task.IsFaulted) {
                    if (onFaulted != null) {
                        onFaulted(task);
                    }
                } else if (!task.IsCanceled) {
                    if (onCompleted != null) {
                        onCompleted(task);
                    }
                } 

                return task;
            }

            // The scheduler is taken here on the caller's thread, before StartNew, so the
            // continuations use the caller's synchronization context and not that of the thread
            // running the outer task.
            var taskAction = ConnectBookmark();
            return Task.Factory.StartNew(() => {
                if (onCompleted != null) {
                    // AttachedToParent ties these continuations to the outer task, so it does not
                    // finish until the continuations that run have finished.
                    task.ContinueWith(onCompleted,
                        new System.Threading.CancellationToken(),
                        TaskContinuationOptions.AttachedToParent
                        | TaskContinuationOptions.ExecuteSynchronously
                        | TaskContinuationOptions.NotOnCanceled
                        | TaskContinuationOptions.NotOnFaulted,
                        taskAction);
                }

                if (onFaulted != null) {
                    var faultHandler =
                        task.ContinueWith(onFaulted,
                            new System.Threading.CancellationToken(),
                            TaskContinuationOptions.AttachedToParent
                            | TaskContinuationOptions.ExecuteSynchronously
                            | TaskContinuationOptions.NotOnCanceled
                            | TaskContinuationOptions.NotOnRanToCompletion,
                            taskAction);
                }

                // Wait rethrows a fault or a cancellation inside an AggregateException, so the
                // returned task does not run to completion in those cases; otherwise it ends with
                // the same Result.
                task.Wait();
                return task.Result;
            });
        }

        [System.Security.SecuritySafeCritical]
        public static TaskScheduler ConnectBookmark()
        {
            // TaskScheduler.FromCurrentSynchronizationContext throws InvalidOperationException
            // when no context is set, so one is installed first: a dispatcher-based context on an
            // STA thread, or else a plain SynchronizationContext, which posts work to the thread
            // pool. The context stays on the thread for later calls.
            if (System.Threading.SynchronizationContext.Current == null) {
                var context = System.Threading.Thread.CurrentThread.GetApartmentState() == System.Threading.ApartmentState.STA 
                    ? new System.Windows.Threading.DispatcherSynchronizationContext() : new System.Threading.SynchronizationContext();
                System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            }

            return TaskScheduler.FromCurrentSynchronizationContext();
        }
    }
}
