/*
 * Toolbar view state for the testing reports. On the first Control access it builds a
 * TestingReportsToolBarVm directly from the imported services and passes it to
 * MefHost.ShowResource. It then wraps the view model in a TestingReportsToolBarView, which is
 * cached. The imports must be composed before Control is read, because they are passed straight to
 * the constructor.
 */
namespace GarsaVik.Client.Components.Components.TestingReports.ToolBar
{
  using System.ComponentModel.Composition;
  using System.Runtime.Serialization;
  using System.Windows;

  using global::Client.Components;
  using global::Client.Contracts;
  using global::Client.ProgramSettings;

  using Client.Contracts;

  using GarsaVik.Client.ViewModel.Reports;

  using global::Model.Client;
  using global::Model;

  using GarsaVik.Client.ViewModel.Testing;

  [DataContract]
  public class TestingReportsToolBarModel : ViewStateBase<TestingReportsToolBarVm>
  {

    [Import]
    private ITestingContext TestingContext { get; set; }

    [Import]
    private IEventManager DomainEventManager { get; set; }

    [Import]
    private IMefHost MefHost { get; set; }

    [Import]
    private IProgramSettings ProgramSettings { get; set; }

    [Import]
    private IInstrumentsProcessor InstrumentsProcessor { get; set; }

    [Import]
    private IClientHistoryPositionProcessor ClientHistoryPositionProcessor { get; set; }

    [Import]
    private IClientTradeProcessor ClientTradeProcessor { get; set; }

    /// <summary>
    /// The base receives the module name; nothing else is set at construction.
    /// </summary>
    public TestingReportsToolBarModel()
      : base(AddinSettings.ModuleName) {}

    /// <summary>
    /// Null until the first Control access; after that, Control returns it without building a new
    /// view model.
    /// </summary>
    private FrameworkElement _control;

    public override FrameworkElement Control
    {
      get
      {
        if (_control != null) return _control;
        // InstrumentsProcessor is cast to IServerTime. Any other runtime type throws
        // InvalidCastException here.
        ViewModel = new TestingReportsToolBarVm(
          DomainEventManager,
          ProgramSettings,
          (IServerTime)InstrumentsProcessor,
          ClientHistoryPositionProcessor,
          ClientTradeProcessor,
          TestingContext);
        // The view model goes to the host before the view is created around it.
        MefHost.ShowResource(ViewModel);
        // Caches the view so that later Control calls return the same instance.
        return _control ?? (_control = new TestingReportsToolBarView(ViewModel));
      }
    }
  }
}
