namespace GarsaVik.Model.Client.Development.ProgramManagement
{
    /// <summary>
    /// State of an <see cref="IExecutionController"/>; Active is the name trade systems use for
    /// Started.
    /// </summary>
    public enum ExecutionStatus
    {
        Idle,
        Waiting,
        Started,
        Paused,
        Suspended,
        Stopped,

        Active = Started,
        Executing = Started,
        Running = Started,
        Working = Started,
        Pause = Paused,
        Finished = Stopped
    }
}
