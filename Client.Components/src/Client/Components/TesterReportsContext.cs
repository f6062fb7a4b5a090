namespace Client.Components
{
  using System.ComponentModel.Composition;

  using GarsaVik.Client.ViewModel.Workspace;

  /// <summary>
  /// Exported as ITestingReportsContext. TestingReportsModel imports it and stores its reports view model
  /// on it.
  /// </summary>
  [Export(typeof(ITestingReportsContext))]
  public sealed class TesterReportsContext : ReportsContext, ITestingReportsContext
  {
  }
}
