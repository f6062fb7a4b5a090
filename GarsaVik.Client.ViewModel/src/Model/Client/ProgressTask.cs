using System;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// A loading task that reports its progress.
    /// </summary>
    public sealed class ProgressTask<TProgress> : Task
    {
        public ProgressTask(Action action, Progress<TProgress> progress)
            : base(action)
        {
            Progress = progress;
        }

        /// <summary>
        /// The progress of the loading.
        /// </summary>
        public Progress<TProgress> Progress { get; }
    }
}
