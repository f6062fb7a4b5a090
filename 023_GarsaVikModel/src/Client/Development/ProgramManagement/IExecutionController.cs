using System;

namespace GarsaVik.Model.Client.Development.ProgramManagement
{
    public interface IExecutionController
    {
        ExecutionStatus Status { get; }

        int Speed { get; set; }

        event EventHandler StatusChanged;

        void Start();

        void Stop();

        void Pause();

        void Resume();
    }
}
