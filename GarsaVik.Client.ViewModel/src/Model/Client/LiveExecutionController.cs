using System;
using GarsaVik.Model.Client.Development.ProgramManagement;

namespace Model.Client
{
    /// <summary>
    /// Runs a trade system on the terminal's live quotes: Idle until started, then Started; the user
    /// pauses and resumes it; a lost connection of the trade account suspends it until it is
    /// resumed; once stopped it stays so.
    /// </summary>
    internal sealed class LiveExecutionController : IExecutionController, IDisposable
    {
        private readonly IEventManager eventManager;

        public LiveExecutionController(IEventManager eventManager)
        {
            this.eventManager = eventManager;
            eventManager.Subscribe<AccountLoggedOutEvent>(OnConnectionLost);
        }

        public ExecutionStatus Status { get; private set; }

        /// <summary>
        /// Live quotes come at their own pace.
        /// </summary>
        public int Speed { get; set; }

        public event EventHandler StatusChanged;

        public void Start()
        {
            Change(ExecutionStatus.Idle, ExecutionStatus.Started);
        }

        /// <summary>
        /// A live run has no quotes modelled beforehand: it runs on those that come.
        /// </summary>
        public void Start(Tick[] quotes)
        {
            Start();
        }

        public void Stop()
        {
            if (Status != ExecutionStatus.Stopped)
                SetStatus(ExecutionStatus.Stopped);
        }

        public void Pause()
        {
            Change(ExecutionStatus.Started, ExecutionStatus.Paused);
        }

        public void Resume()
        {
            if (Status == ExecutionStatus.Paused || Status == ExecutionStatus.Suspended)
                SetStatus(ExecutionStatus.Started);
        }

        public void Dispose()
        {
            eventManager.Unsubscribe<AccountLoggedOutEvent>(OnConnectionLost);
        }

        private void OnConnectionLost(AccountLoggedOutEvent message)
        {
            Change(ExecutionStatus.Started, ExecutionStatus.Suspended);
        }

        private void Change(ExecutionStatus from, ExecutionStatus to)
        {
            if (Status == from)
                SetStatus(to);
        }

        private void SetStatus(ExecutionStatus status)
        {
            Status = status;
            StatusChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
