/*
 * Generic position-watch view state. On the first Control access it obtains a T from MefHost,
 * copies the saved column-visibility, close-order and binding flags into it, and wraps it in a
 * PositionWatchView. Two PropertyChanged handlers copy later changes back into the data-member
 * fields, so the persisted state follows the user. OnDisposing detaches both handlers. T must
 * derive from BasePositionsViewModel and have a public parameterless constructor.
 */
namespace GarsaVik.Client.Components.Models
{
  using System.ComponentModel.Composition;
  using System.Runtime.Serialization;
  using System.Windows;

  using global::Client.Components;
  using global::Client.Contracts;

  using GarsaVik.Client.Components.ResourcesLocalization;
  using GarsaVik.Client.Components.Views;
  using GarsaVik.Client.Contracts;
  using GarsaVik.Client.ViewModel.Trade;

  [DataContract]
  internal abstract class BaseTradeModel<T> : ViewStateBase<BasePositionsViewModel>, SolutionManager
    where T : BasePositionsViewModel, new()
  {
    [Import]
    private IMefHost MefHost { get; set; }

    private FrameworkElement _control;

    /// <summary>
    /// The initializers run on construction. DataContractSerializer does not run them, so a field
    /// missing from the stored data comes back as false or null.
    /// </summary>
    [DataMember]
    private bool _isPipsColumnVisible = true;

    /// <summary>
    /// Nullable; Control treats null as visible, so only a stored false hides the commission
    /// column.
    /// </summary>
    [DataMember]
    private bool? _isCommissionColumnVisible = true;

    [DataMember]
    private bool _isOverNightColumnVisible = true;

    [DataMember]
    private bool _isVisibleColumnCloseOrder = true;

    /// <summary>
    /// Defaults to false, so the comment column starts hidden.
    /// </summary>
    [DataMember]
    private bool _isVisibleColumnComment;

    /// <summary>
    /// Mirrors the view model's IsATSBinded flag.
    /// </summary>
    [DataMember]
    private bool _isBinded = true;

    protected BaseTradeModel() : base(AddinSettings.ModuleName) {}

    public override string Caption
    {
      get
      {
        return Resources.PositionWatchFactory_PositionWatchView;
      }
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

        ViewModel = MefHost.Component<T>();
        ViewModel.PositionsTableViewSettingsVm.IsVisibleColumnComment = _isVisibleColumnComment;
        // Null gives true, true gives true, and false gives false.
        ViewModel.PositionsTableViewSettingsVm.IsCommissionColumnVisible = _isCommissionColumnVisible == null
                                                                           || _isCommissionColumnVisible.Value;
        ViewModel.PositionsTableViewSettingsVm.IsOverNightColumnVisible = _isOverNightColumnVisible;
        ViewModel.PositionsTableViewSettingsVm.IsPipsColumnVisible = _isPipsColumnVisible;
        // Subscribed only after the saved values are assigned, so those assignments do not pass
        // through the handler.
        ViewModel.PositionsTableViewSettingsVm.PropertyChanged += PositionsTableViewSettingsVmOnPropertyChanged;
        ViewModel.IsATSBinded = _isBinded;
        ViewModel.IsVisibleColumnCloseOrder = _isVisibleColumnCloseOrder;
        // Also attached after the restore, for the same reason.
        ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
        return _control = new PositionWatchView(ViewModel);
      }
    }

    private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      switch (e.GetNormalizedPropertyName())
      {
        case "IsVisibleColumnCloseOrder":
          _isVisibleColumnCloseOrder = ViewModel.IsVisibleColumnCloseOrder;
          break;
        case "IsATSBinded":
          _isBinded = ViewModel.IsATSBinded;
          break;
      }
    }

    private void PositionsTableViewSettingsVmOnPropertyChanged(
      object sender,
      System.ComponentModel.PropertyChangedEventArgs e
    )
    {
      // Each case copies one column setting back into its data-member field; other property names
      // are ignored.
      switch (e.GetNormalizedPropertyName())
      {
        case "IsVisibleColumnComment":
          _isVisibleColumnComment = ViewModel.PositionsTableViewSettingsVm.IsVisibleColumnComment;
          break;
        case "IsCommissionColumnVisible":
          _isCommissionColumnVisible = ViewModel.PositionsTableViewSettingsVm.IsCommissionColumnVisible;
          break;
        case "IsOverNightColumnVisible":
          _isOverNightColumnVisible = ViewModel.PositionsTableViewSettingsVm.IsOverNightColumnVisible;
          break;
        case "IsPipsColumnVisible":
          _isPipsColumnVisible = ViewModel.PositionsTableViewSettingsVm.IsPipsColumnVisible;
          break;
      }
    }

    public double UpdateDevice
    {
      get
      {
        // A constant 50 that does not depend on any state.
        return 50d;
      }
    }

    private bool _isExpanded;

    public bool AllocateStore
    {
      get
      {
        return _isExpanded;
      }
      // The setter dereferences ViewModel, which is assigned only in Control. It stores the flag
      // and sets IsExpanded to its inverse, so setting true sets IsExpanded to false.
      set
      {
        _isExpanded = value;
        ViewModel.PositionsTableViewSettingsVm.IsExpanded = !_isExpanded;
      }
    }
    
    protected override void OnDisposing()
    {
      ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
      ViewModel.PositionsTableViewSettingsVm.PropertyChanged -= PositionsTableViewSettingsVmOnPropertyChanged;
      base.OnDisposing();
    }
  }
}
