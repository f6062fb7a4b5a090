namespace Client.Components
{
  using System.ComponentModel.Composition;

  using GarsaVik.Client.ViewModel.Workspace;

  /// <summary>
  /// Exported as AssemblyProvider. TestingReportsModel imports it and stores its reports view model
  /// on it.
  /// </summary>
  [Export(typeof(AssemblyProvider))]
  public sealed class ClientInfo : ReportsContext, AssemblyProvider
  {
  }
}
