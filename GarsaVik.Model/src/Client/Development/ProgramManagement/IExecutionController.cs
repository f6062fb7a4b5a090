using System;

namespace GarsaVik.Model.Client.Development.ProgramManagement
{
    public interface IExecutionController
    {
        ExecutionStatus Status { get; }

        int Speed { get; set; }

        event EventHandler StatusChanged;

        void Start();

        /// <summary>
        /// Starts the run on the quotes modelled beforehand.
        /// </summary>
        void Start(global::Model.Tick[] quotes);

        void Stop();

        void Pause();

        void Resume();
    }
}
