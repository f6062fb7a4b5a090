/*
 * Base state for indicator panes. It serializes the favorite indicator states and the grid layout,
 * and builds the IndicatorsViewModel and IndicatorsView on the first read of Control. It then
 * copies the grid layout back from the view model whenever the view model reports that change.
 * Derived classes supply the chart manager, and the other services come from MEF imports.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls.Models.AdvancedGrid;
using GarsaVik.Client.View.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Collections;

namespace GarsaVik.Client.Components.Models
{
    /// <summary>
    /// Abstract because ChartManager has no implementation here and must be provided by a derived
    /// class.
    /// </summary>
    [DataContract]
    abstract class ModelIndicatorsBase : ViewStateBase<IndicatorsViewModel>, global::Client.Contracts.IDockPositionAware
    {
        #region Fields

        protected FrameworkElement _control;
        /// <summary>
        /// Favorite indicator states, keyed by IndicatorInfoId through the IdentityList selector.
        /// </summary>
        [DataMember]
        private GarsaVik.Model.Collections.IdentityList<GarsaVik.Model.Client.DataAccess.IndicatorState> _favoriteIndicatorsState;

        /// <summary>
        /// Passed into the view model when the control is built and refreshed from it on each
        /// matching property change, so the saved layout is the last one the view reported.
        /// </summary>
        [DataMember]
        private GridLayout _gridLayout;
        #endregion

        #region Constructors

        protected ModelIndicatorsBase() 
            : base(global::Client.Components.AddinSettings.ID)
        {
            
            
        }
        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties

        #region MEF Mechanism

        /// <summary>
        /// Read when the control is built, so a derived class must have it set by then.
        /// </summary>
        protected abstract IChartManager ChartManager { get; set; }
        [Import]
        private global::Model.IEventManager DomainEventManager { get; set; }

        [Import]
        protected GarsaVik.Client.ViewModel.ProgramManagement.Indicators.IIndicatorsVmManager IndicatorsVmManager { get; set; }

        [Import]
        private global::Model.Client.ISystemLog SystemLog { get; set; }

        [Import]
        protected global::Client.Contracts.IUserSettingsProvider UserSettingsProvider { get; set; }

        [Import]
        protected GarsaVik.Client.ViewModel.ProgramManagement.IProgramManagementContext ProgramManagementContext { get; set; }

        [Import]
        private MethodScopeFunctionType ProgramManagementRepository { get; set; }
        #endregion MEF Mechanism
        #endregion

        #region IViewState Members

        /// <inheritdoc />
        public override string Caption { get { return GarsaVik.Client.Components.ResourcesLocalization.Resources.IndicatorsFactory_IndicatorsView; } }

        /// <inheritdoc />
        public override string Name { get { return Caption; } }

        /// <inheritdoc />
        public override System.Windows.FrameworkElement Control
        { 
            get 
            {
                if (_control != null) return _control;
                // Deserialization leaves this null when no favorites were saved, so an empty list
                // keyed by IndicatorInfoId is created before the view model receives it.
                if (_favoriteIndicatorsState == null)
                    _favoriteIndicatorsState = new IdentityList<IndicatorState>(state => state.IndicatorInfoId);
                ViewModel = new IndicatorsViewModel(ChartManager, DomainEventManager, IndicatorsVmManager, _favoriteIndicatorsState, SystemLog, UserSettingsProvider, ProgramManagementContext, ProgramManagementRepository) { GridLayout = _gridLayout};
                ViewModel.PropertyChanged += ViewModelOnPropertyChanged;

                _control = new IndicatorsView(ViewModel);

                return _control;
            }
        }
        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name comes from AssistantManager; only that change copies the layout
            // back.
            if (e.PropertyName == global::Client.Components.AssistantManager.FreeDatabase(2765))
                _gridLayout = ViewModel.GridLayout;
        }

        protected override void OnDisposing()
        {
            // Detaches the handler before base.OnDisposing runs.
            if (ViewModel != null)
                ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            base.OnDisposing();
        }
        #endregion IViewState Members

        #region ViewDockPosition Members

        /// <inheritdoc />
        public GarsaVik.Client.Contracts.ViewDockPosition DockPosition
        {
            
            get { return _dockPosition; }
            // Unlike the explorer pane, every assignment is forwarded, and ViewModel must already
            // exist, so Control has to be read first.
            set
            {
                _dockPosition = value;
                ViewModel.DockPosition = value;
            }
        }
        /// <summary>
        /// Not a data member, so the dock position is not saved with the state.
        /// </summary>
        private GarsaVik.Client.Contracts.ViewDockPosition _dockPosition;
        #endregion ViewDockPosition Members
    }
}
