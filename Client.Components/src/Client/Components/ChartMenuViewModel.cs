using System.ComponentModel;

using System.Windows.Input;

using GarsaVik.Client.ViewModel;

using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;

namespace Client.Components
{
  /// <summary>
  /// Toolbar variant whose replace button follows the time-frame flags of a management chart view
  /// manager.
  /// </summary>
  public sealed class ChartMenuViewModel : ChartMenuViewModelBase
  {
    private readonly IManagementChartViewManager _managementChartViewManager;

    public ChartMenuViewModel(
      IChartViewManager chartViewManager,
      ICommand addFavoritesCommand,
      ICommand removeFavoritesCommand,
      IInstrumentsVm instrumentsVm,
      System.Action<System.Guid> selectChartAction) 
      : base(chartViewManager,
             addFavoritesCommand, 
             removeFavoritesCommand, 
             instrumentsVm, 
             selectChartAction)
    {
        // The manager passed in must implement IManagementChartViewManager, or this cast throws.
        _managementChartViewManager = (IManagementChartViewManager)chartViewManager;
        _managementChartViewManager.PropertyChanged += OnManagementChartViewManagerPropertyChanged;
    }

    public bool IsReplaceBtnEnable
    {
      get { return _managementChartViewManager.IsTimeFrameEnable; }
    }

    void OnManagementChartViewManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Either time-frame flag can change the replace button, so both re-raise
        // ReplaceBtnVisibility.
        if(e.PropertyName == "IsTimeFrameEnable" ||
            e.PropertyName == "IsUpdateTimeFrameEnable")
        {
            OnPropertyChanged("ReplaceBtnVisibility");
            OnPropertyChanged("IsReplaceBtnEnable");
        }
    }

    protected override void OnDispose()
    {
      // Unsubscribing first keeps the manager from holding a reference to this toolbar after
      // disposal.
      _managementChartViewManager.PropertyChanged -= OnManagementChartViewManagerPropertyChanged;
      base.OnDispose();
    }
  }
}
