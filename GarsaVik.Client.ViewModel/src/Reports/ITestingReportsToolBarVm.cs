namespace GarsaVik.Client.ViewModel.Reports
{
    /// <summary>
    /// The tool bar of the tester's reports.
    /// </summary>
    public interface ITestingReportsToolBarVm : IReportsToolBarVm
    {
    }
}
