namespace GarsaVik.Model.Client.Development.ProgramManagement
{
    public interface ILogProvider
    {
        void SendLog(string message);
    }
}
