using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Client.Contracts;
using Common.UI;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Market;

namespace Client.Components
{
  /// <summary>
  /// Toolbar state for one chart. It mirrors the shared instrument list as menu items, opens and
  /// closes the grid and pattern popups, and forwards favourite add and remove to commands supplied
  /// by the caller.
  /// </summary>
  public class ChartMenuViewModelBase : ViewModelBase
  {
    private readonly IInstrumentsVm _instrumentsVm;
    private IChartViewManager _chartViewManager;
    private bool _isReplaceChartPopupOpened;

    private bool _isGridPopupOpened;
    private bool _isPatternPopupOpened;

    private readonly ObservableCollection<ContextMenuItemViewModel> _instruments
      = new ObservableCollection<ContextMenuItemViewModel>();

    private ICommand _selectInstrumentCommand;
    private ICommand _gridCommand;
    private ICommand _patternCommand;
    private readonly ICommand _addFavoritesCommand;
    private readonly ICommand _removeFavoritesCommand;
    private readonly Action<Guid> _selectChartAction;

    public ChartMenuViewModelBase(
      IChartViewManager chartViewManager, 
      ICommand addFavoritesCommand,
      ICommand removeFavoritesCommand, 
      IInstrumentsVm instrumentsVm, 
      Action<Guid> selectChartAction)
    {
        ChartViewManager = chartViewManager;
        _addFavoritesCommand = addFavoritesCommand;
        _removeFavoritesCommand = removeFavoritesCommand;
        _instrumentsVm = instrumentsVm;
        _selectChartAction = selectChartAction;

        // The handler is attached before the initial copy so later changes are not missed.
        // OnDispose detaches it, and the shared list would keep this object alive otherwise.
        ((INotifyCollectionChanged)_instrumentsVm.Instruments).CollectionChanged += OnInstrumentsCollectionChanged;
        foreach (InstrumentVm instrument in _instrumentsVm.Instruments)
        {
            AddInstrument(instrument);
        }
    }

    private ICommand SelectInstrumentCommand
    {
      get
      {
          return _selectInstrumentCommand ?? 
                 (_selectInstrumentCommand = 
                 new TypedCommand<Guid>(OnInstrumentSelected, null));
      }
    }

    public IChartViewManager ChartViewManager
    {
        get { return _chartViewManager; }
        private set { _chartViewManager = value; }
    }

    public ICommand GridCommand
    {
      get
      {
          return _gridCommand ?? 
                 (_gridCommand = 
                 new DelegateCommand(CloseGridPopup, CanExecuteGridCommand));
      }
    }

    public bool IsReplaceChartPopupOpen
    {
        get { return _isReplaceChartPopupOpened; }
        set
        {
            // Change notification is raised only on a real change, unlike the grid and pattern
            // popup flags, which raise on every set.
            if (value == _isReplaceChartPopupOpened) return;
            _isReplaceChartPopupOpened = value;
            OnPropertyChanged("IsReplaceChartPopupOpen");
        }
    }

    public ObservableCollection<ContextMenuItemViewModel> Instruments
    {
      get { return _instruments; }
    }

    public bool IsGridPopupOpened
    {
        get { return _isGridPopupOpened; }
        set
        {
            _isGridPopupOpened = value;
            OnPropertyChanged("IsGridPopupOpened");
        }
    }

    /// <summary>
    /// The base toolbar always enables and shows these buttons. Derived toolbars return their own
    /// state.
    /// </summary>
    public virtual bool IsReplaceBtnEnable
    {
        get { return true; }
    }

    public virtual Visibility ReplaceBtnVisibility
    {
        get { return Visibility.Visible; }
    }

    public virtual Visibility PatternBtnVisibility
    {
        get { return Visibility.Visible; }
    }

    public virtual Visibility ShowAskBidBtnVisibility
    {
        get { return Visibility.Visible; }
    }

    public bool IsPatternPopupOpened
    {
        get { return _isPatternPopupOpened; }
        set
        {
            _isPatternPopupOpened = value;
            OnPropertyChanged("IsPatternPopupOpened");
        }
    }

    public ICommand PatternCommand
    {
        get
        {
            return _patternCommand ??
                   (_patternCommand = new TypedCommand<string>(ExecutePattern, CanExecutePattern));
        }
    }

    private void OnInstrumentsCollectionChanged(object sender,
                      NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            // A Reset event carries no items, so the mirror is rebuilt from the source list.
            case NotifyCollectionChangedAction.Reset:
                {
                    Instruments.Clear();
                    foreach (InstrumentVm instrument in _instrumentsVm.Instruments)
                    {
                        AddInstrument(instrument);
                    }
                }
                break;
            case NotifyCollectionChangedAction.Add:
                foreach (InstrumentVm inst in e.NewItems.OfType<InstrumentVm>())
                {
                    AddInstrument(inst);
                }
                break;
            case NotifyCollectionChangedAction.Remove:
                foreach (InstrumentVm inst in e.OldItems.OfType<InstrumentVm>())
                {
                    RemoveInstrument(inst);
                }
                break;
            case NotifyCollectionChangedAction.Replace:
            // A Move is handled as remove then add, so the moved item ends up last. After a move,
            // the order of this list can differ from the source.
            case NotifyCollectionChangedAction.Move:
                {
                    foreach (InstrumentVm inst in e.OldItems.OfType<InstrumentVm>())
                    {
                        RemoveInstrument(inst);
                    }

                    foreach (InstrumentVm inst in e.NewItems.OfType<InstrumentVm>())
                    {
                        AddInstrument(inst);
                    }
                }
                break;
        }
    }

    private void AddInstrument(InstrumentVm instrument)
    {
      // Items are keyed by instrument Id, which is stored boxed in CommandParameter, so one Id
      // never appears twice.
      if (!Instruments.Any(p => (Guid)p.CommandParameter == instrument.Id))
      {
        Instruments.Add(new ContextMenuItemViewModel
                          {
                            Content = instrument.Symbol, 
                            ToolTip = instrument.Description, 
                            Command = SelectInstrumentCommand, 
                            CommandParameter = instrument.Id
                          });
      }
    }

    private void RemoveInstrument(InstrumentVm instrument)
    {
      // SingleOrDefault relies on AddInstrument keeping Ids unique. An Id that is not present
      // yields null, and removing null leaves the list unchanged.
      var item =
        Instruments.SingleOrDefault(p => (Guid)p.CommandParameter == instrument.Id);
      Instruments.Remove(item);
    }

    protected override void OnDispose()
    {
      ((INotifyCollectionChanged)_instrumentsVm.Instruments).CollectionChanged -= OnInstrumentsCollectionChanged;
      base.OnDispose();
    }

    private void CloseGridPopup()
    {
        IsGridPopupOpened = false;
    }

    protected virtual void OnInstrumentSelected(Guid instrumentId)
    {
        IsReplaceChartPopupOpen = false;
        // The popup is closed before the chart is swapped. Visibility is re-raised afterwards so a
        // derived toolbar can re-evaluate it.
        _selectChartAction(instrumentId);

        OnPropertyChanged("ReplaceBtnVisibility");
    }

    private bool CanExecuteGridCommand()
    {
      return ChartViewManager.IsSelectActiveChart;
    }
    private void ExecutePattern(string parameter)
    {
      // The popup closes for any parameter. Only the two known parameter strings reach a
      // favourites command, and each is passed on unchanged.
      IsPatternPopupOpened = false;
      switch (parameter)
      {
        case "PatternNewPopupOpen":
          if (_addFavoritesCommand.CanExecute(parameter))
              {
                  _addFavoritesCommand.Execute(parameter);
              }
          break;
        case "PatternDeletePopupOpen":
          if (_removeFavoritesCommand.CanExecute(parameter))
              {
                  _removeFavoritesCommand.Execute(parameter);
              }
          break;
      }
    }

    private bool CanExecutePattern(string parameter)
    {
      return ChartViewManager.IsSelectActiveChart;
    }
  }
}
