/*
 * Lazily builds the main testing reports view on the first Control access. It creates a
 * TestingReportsVm from the imported services and publishes it on the shared reports context.
 * Three data-member fields hold the state that is saved: grid layout, report save folder and
 * reports state. They are restored into the view model and toolbar when the control is built.
 * PropertyChanged handlers keep them current, so serialized state reflects the user's latest
 * changes.
 */
namespace GarsaVik.Client.Components.Components.TestingReports.Models
{
  using System.ComponentModel.Composition;
  using System.Runtime.Serialization;
  using System.Windows;

  using global::Client.Components;
  using global::Client.Contracts;

  using GarsaVik.Client.Components.Components.TestingReports.ViewModels;
  using GarsaVik.Client.Contracts;
  using GarsaVik.Client.Infrastructure;
  using GarsaVik.Client.LayoutControls.Models.AdvancedGrid;
  using GarsaVik.Client.ViewModel.Reports;
  using GarsaVik.Client.ViewModel.Trade;
  using GarsaVik.Client.ViewModel.Workspace;

  using global::Model.Client;
  using global::Model;

  using NLog;

  using IInstrumentsVm = GarsaVik.Client.ViewModel.Market.IInstrumentsVm;
  using GarsaVik.Client.ViewModel.Testing;

  [DataContract]
  internal sealed class TestingReportsModel : ViewStateBase<TestingReportsVm>
  {
    [Import]
    private IMefHost MefHost { get; set; }

    [Import]
    private IEventManager DomainEventManager { get; set; }

    [Import]
    private ISystemLog SystemLog { get; set; }

    [Import]
    private IClientTradeProcessor ClientTradeProcessor { get; set; }

    [Import]
    private ITestingReportsToolBarVm TestingReportsToolBarVm { get; set; }

    [Import]
    private IMathReportProcessor MathReportProcessor { get; set; }

    [Import]
    private IPositionService PositionService { get; set; }

    [Import]
    private IUserInterface UserInterface { get; set; }

    [Import]
    internal TradeVm TradeVm { get; set; }

    [Import]
    internal IUserManager UserManager { get; set; }

    [Import]
    private IInstrumentsProcessor InstrumentsProcessor { get; set; }

    [Import]
    private IClientLoginService LoginService { get; set; }

    [Import]
    private ITestingReportsContext TestingReportsContext { get; set; }

    [Import]
    private IClientHistoryPositionProcessor ClientHistoryPositionProcessor { get; set; }

    [Import]
    private IInstrumentsVm InstrumentsVm { get; set; }

    [Import]
    private ITestingContext TestingContext { get; set; }

    /// <summary>
    /// Cached view. Once it is set, Control returns it and skips creating the view model and
    /// attaching the handlers again.
    /// </summary>
    private FrameworkElement _control;

    [DataMember]
    private GridLayout _gridLayout;

    [DataMember]
    private string _reportSaveFolder;

    [DataMember]
    private ReportsStateDso _reportsStateDso;

    /// <summary>
    /// The base receives the module name, while Caption takes the argument; Name returns Caption.
    /// </summary>
    public TestingReportsModel(string caption) : base(AddinSettings.ModuleName)
    {
      Caption = caption;
    }

    public override string Name
    {
      get
      {
        return Caption;
      }
    }

    public override FrameworkElement Control
    {
      get
      {
        if (_control != null)
        {
          return _control;
        }

        // MefHost.Component receives CreateTestingReportsVm as the factory that builds the view
        // model.
        var viewModel = MefHost.Component(CreateTestingReportsVm);
        // Stored on the shared ITestingReportsContext, which is also one of the view model's
        // constructor arguments.
        TestingReportsContext.ReportsVm = viewModel;
        ViewModel = viewModel;
        // Init runs before the handler is attached and before the saved layout and state are
        // assigned.
        ViewModel.Init();
        // Attached before the saved values are assigned, so any notification those assignments
        // raise writes the same value back to its field.
        ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
        ViewModel.GridLayout = _gridLayout;
        // The saved folder goes to the imported toolbar view model, not to ViewModel.
        TestingReportsToolBarVm.ReportSaveFolder = _reportSaveFolder;
        TestingReportsToolBarVm.PropertyChanged += TestingReportsToolBarVmOnPropertyChanged;
        // The reports state is also passed to the constructor through CreateTestingReportsVm; here
        // it is assigned again after Init.
        ViewModel.ReportsStateDso = _reportsStateDso;
        // The assignment inside the return caches the view; FakeErrorSender.SendFakeError is
        // passed to the view as a delegate.
        return _control = new Views.Reports.ReportsView(ViewModel, FakeErrorSender.SendFakeError);
      }
    }

    /// <summary>
    /// Copies layout and reports-state changes back into the data-member fields; any other property
    /// name is ignored.
    /// </summary>
    private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      switch (e.GetNormalizedPropertyName())
      {
        case "GridLayout":
          _gridLayout = ViewModel.GridLayout;
          break;
        case "ReportsStateDso":
          _reportsStateDso = ViewModel.ReportsStateDso;
          break;
      }
    }

    /// <summary>
    /// Keeps _reportSaveFolder in step with the toolbar; only ReportSaveFolder is tracked.
    /// </summary>
    private void TestingReportsToolBarVmOnPropertyChanged(
      object sender,
      System.ComponentModel.PropertyChangedEventArgs e
    )
    {
      switch (e.GetNormalizedPropertyName())
      {
        case "ReportSaveFolder":
          _reportSaveFolder = TestingReportsToolBarVm.ReportSaveFolder;
          break;
      }
    }

    protected override void OnDisposing()
    {
      ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
      TestingReportsToolBarVm.PropertyChanged -= TestingReportsToolBarVmOnPropertyChanged;
      base.OnDisposing();
    }

    /// <summary>
    /// Reads _reportsStateDso at call time, so the view model receives whatever state was
    /// deserialized before the first Control access.
    /// </summary>
    private TestingReportsVm CreateTestingReportsVm()
    {
      return new TestingReportsVm(
        ClientTradeProcessor,
        DomainEventManager,
        SystemLog,
        TestingReportsToolBarVm,
        MathReportProcessor,
        PositionService,
        UserInterface,
        TradeVm,
        UserManager,
        InstrumentsProcessor,
        LoginService,
        _reportsStateDso,
        TestingReportsContext,
        ClientHistoryPositionProcessor,
        InstrumentsVm,
        TestingContext
      );
    }
  }
}
