namespace GarsaVik.Model.Client.Development.ProgramManagement
{
    public enum ExecutionMode
    {
        BarEnd,
        Tester,
        Optimization
    }
}
