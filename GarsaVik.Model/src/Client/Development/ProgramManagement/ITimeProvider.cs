using System;

namespace GarsaVik.Model.Client.Development.ProgramManagement
{
    public interface ITimeProvider
    {
        DateTime GetClientTime();

        DateTime GetServerTime();
    }
}
