namespace GarsaVik.Client.ViewModel.Chart
{
    /// <summary>
    /// The chart view manager of the tester.
    /// </summary>
    public interface ITesterChartViewManager : IChartViewManager
    {
    }
}
