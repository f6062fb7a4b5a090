/*
 * Represents one panel inside a profile layout, holding at most one chart as its first child view
 * state and tracking whether that panel is selected and on the active tab. The Control getter
 * builds a ClientPanelEditor once, shows the child's control in it, and gives it AddChartView as
 * the callback that creates and adopts a new chart. A subscription to the chart view manager keeps
 * the selection flag in step with whichever chart the manager reports as active. Activate and
 * Deactivate toggle the active-tab flag, which controls whether this panel pushes or drops its
 * chart as the active one.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using Client.UIX.ViewModels.Editors;
using Client.UIX;
using GarsaVik.Client;
using GarsaVik.Client.Chart;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.UIX.States.Views;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Model.Client.DataAccess;
using Model;

namespace GarsaVik.Client.UIX.States.Models
{
    [DataContract]
    internal sealed class ModelProfileItem : ViewStateBase<ClientPanelEditor>, IActivatableViewState
    {
        private IChartViewManager _chartViewManager;
        private ProfileItemView _control;
        /// <summary>
        /// Panel caption shown behind the content; Number also parses it as the panel's number.
        /// </summary>
        [DataMember]
        private string _backgroundText;

        /// <summary>
        /// Starts true in the constructor. ModelProfile turns it off when it restores saved
        /// content, and AddChartView sets it from the editor's callback.
        /// </summary>
        [DataMember]
        private bool _isEditMode;

        [DataMember]
        private bool _isSelected;

        /// <summary>
        /// True until Deactivate. While false, Control will not make this panel's chart active and
        /// the change handler will not clear the selection.
        /// </summary>
        [DataMember] private bool _isActiveTab = true;

        public ModelProfileItem([NotNull] string backgroundText, IInstrumentsVm instrumentsVm,
                                [NotNull] IUserInterfaceProvider userInterfaceProvider, [NotNull] IChartViewManager chartViewManager, [NotNull] DomainEventManager domainEventManager,
                                bool isSelected = false)
            : base(null)
        {
            _backgroundText = backgroundText;
            InstrumentsVm = instrumentsVm;
            _isEditMode = true;
            UserInterface = userInterfaceProvider;
            ChartViewManager = chartViewManager;
            DomainEventManager = domainEventManager;
            _isSelected = isSelected;
        }

        internal bool EditMode
        {
            set { _isEditMode = value; }
        }

        [Import]
        private IUserInterfaceProvider UserInterface { get; set; }

        [Import]
        private IInstrumentsVm InstrumentsVm { get; set; }

        [Import]
        private DomainEventManager DomainEventManager { get; set; }

        /// <summary>
        /// The setter moves the PropertyChanged subscription from the old manager to the new one.
        /// The reference check stops a repeated assignment from subscribing twice.
        /// </summary>
        [Import]
        private IChartViewManager ChartViewManager
        {
            get { return _chartViewManager; }
            set
            {
                if (ReferenceEquals(value, _chartViewManager)) return;
                if (_chartViewManager != null)
                {
                    _chartViewManager.PropertyChanged -= OnChartViewManagerPropertyChanged;
                }
                _chartViewManager = value;
                if (_chartViewManager != null)
                {
                    _chartViewManager.PropertyChanged += OnChartViewManagerPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Convert.ToInt32 on a string returns 0 for null and throws FormatException when the text
        /// is not an integer, so the caption must be numeric text.
        /// </summary>
        internal int Number
        {
            get { return Convert.ToInt32(_backgroundText); }
        }

        public ClientPanelEditor ProfileItemViewModel
        {
            get { return ViewModel; }
        }

        /// <summary>
        /// Built once. The content is the first child's control, or null when the panel is still
        /// empty.
        /// </summary>
        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                {
                    return _control;
                }

                object control = null;

                if (ChildViewList.Count > 0)
                {
                    control = ChildViewList[0].Control;
                    if (_isSelected && _isActiveTab)
                    {
                        var state = ChildViewList[0] as ChartViewState;
                        if (state != null)
                        {
                            ChartViewManager.ActiveChartView = state.View;
                        }
                    }
                }

                ViewModel = new ClientPanelEditor(DomainEventManager, InstrumentsVm, AddChartView)
                {
                    BackgroundText = _backgroundText,
                    IsEditMode = _isEditMode,
                    Content = control
                };

                _control = new ProfileItemView(ViewModel);
                return _control;
            }
        }

        /// <summary>
        /// Drops the manager subscription so the manager no longer calls into a disposed panel.
        /// </summary>
        protected override void OnDisposing()
        {
            if (_chartViewManager != null)
            {
                _chartViewManager.PropertyChanged -= OnChartViewManagerPropertyChanged;
            }
            base.OnDisposing();
        }

        public bool IsFocused
        {
            get { return _isSelected; }
        }

        /// <summary>
        /// Returns early once the first child has been handled. The active chart is cleared only
        /// when the panel has no child, not when its child is some other kind of view state.
        /// </summary>
        public void Activate()
        {
            _isActiveTab = true;
            if (ChildViewList.Count > 0)
            {
                if (Control != null)
                {
                    var viewState = ChildViewList[0] as ChartViewState;
                    if (viewState != null)
                    {
                        ChartViewManager.ActiveChartView = viewState.View;
                    }
                    return;
                }
            }

            if (ChartViewManager != null)
            {
                ChartViewManager.ActiveChartView = null;  
            }
        }

        public void Deactivate()
        {
            _isActiveTab = false;
        }

        /// <summary>
        /// Selects this panel when the active chart's id matches its chart. It deselects only a
        /// panel that is both selected and the active tab, so a panel marked inactive by
        /// Deactivate keeps its selection. Panels with no child never change.
        /// </summary>
        private void OnChartViewManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Resources.ChartViewManagerActiveChartViewModelProperty)
            {
                if (ChildViewList.Count > 0)
                {
                    var viewState = ChildViewList[0] as ChartViewState;
                    if (viewState != null)
                    {
                        if (ChartViewManager.ActiveChartViewModel != null)
                        {
                            if (ChartViewManager.ActiveChartViewModel.ChartId == viewState.ChartId)
                            {
                                _isSelected = true;
                                return;
                            }
                        }
                    }
                    if (_isSelected && _isActiveTab)
                    {
                        _isSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the editor asks for a chart: it creates the chart view, takes its state as
        /// this panel's child, shows the view, and makes it the active chart.
        /// </summary>
        private void AddChartView(Guid chartId, bool isEditMode)
        {
            _isEditMode = isEditMode;
            if (ChartViewManager != null)
            {
                IChartView chartView = ChartViewManager.CreateChartView(chartId);
                IViewState state = ((IStateful<IViewState>)chartView).GetState();
                Add(state);
                ViewModel.Content = chartView;
                var viewState = state as ChartViewState;
                if(viewState != null)
                {
                    ChartViewManager.ActiveChartView = viewState.View;
                }             
            }            
        }
    }
}
