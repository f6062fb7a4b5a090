using System;

namespace GarsaVik.Model.Client.Development.ProgramManagement
{
    public interface IConnectionProvider
    {
        bool IsConnected { get; }

        event EventHandler ConnectionChanged;
    }
}
