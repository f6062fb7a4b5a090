using GarsaVik.Client.ViewModel.Workspace;

namespace Client.Components
{
    /// <summary>
    /// The reports context of the testing reports workspace, a contract apart from the reports
    /// workspace's own IReportsContext.
    /// </summary>
    public interface ITestingReportsContext : IReportsContext
    {
    }
}
