/*
 * Provides the indicators side-panel model. On first access to Control, it seeds favorite
 * indicator states from the user settings queue, builds the view model with the persisted grid
 * layout, and keeps the grid layout field in step with the view model. On disposal it writes the
 * favorites back to the settings queue. Both private fields are data members, so a deserialized
 * instance arrives with the values it saved earlier.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.View.ProgramManagement.Indicators;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Collections;
using Model;
using Model.Client;
using Client.Contracts;
using Model.Client20.DataAccess;


namespace GarsaVik.Client.Components.Models
{
    [DataContract]
    internal sealed class ModelIndicators : ModelIndicatorsBase
    {
        #region Private Vars

        /// <summary>
        /// Favorites are keyed by IndicatorInfoId through GetId. The field stays null until the
        /// first Control build, unless deserialization has set it.
        /// </summary>
        [DataMember]
        private IdentityList<IndicatorState> _favoriteIndicatorsState;

        /// <summary>
        /// This holds the last grid layout reported by the view model and is persisted with the
        /// model.
        /// </summary>
        [DataMember]
        private LayoutControls.Models.AdvancedGrid.GridLayout _gridLayout;

        #endregion

        #region .ctor

        public ModelIndicators()
        {
        }

        #endregion

        #region Члены MEF



        [Import]
        protected override IChartManager ChartManager { get; set; }

        [Import]
        private IDomainEventManager DomainEventManager { get; set; }

        [Import]
        private IDatabaseHandler SystemLog { get; set; }

        [Import]
        private IProgramManagementRepository ProgramManagementRepository { get; set; }

        #endregion

        #region Properties

        public override string Caption
        {
            get { return ResourcesLocalization.Resources.IndicatorsFactory_IndicatorsView; }
        }

        public override string Name
        {
            get { return Caption; }
        }
        #endregion

        #region OnDisposing

        #region vars

        /// <summary>
        /// This is the key selector given to the IdentityList, so two states with the same
        /// IndicatorInfoId share a key.
        /// </summary>
        private static Guid GetId(IndicatorState state)
        {
            return state.IndicatorInfoId;
        }

        /// <summary>
        /// The settings queue is read only when the field is null, so a list restored by
        /// deserialization takes precedence over the settings.
        /// </summary>
        private void EnsureFavoriteIndicatorsState()
        {
            if (_favoriteIndicatorsState != null)
            {
                return;
            }
            _favoriteIndicatorsState = new IdentityList<IndicatorState>(GetId);
            foreach (var indicatorState in UserSettingsProvider.OpenQueue)
            {
                _favoriteIndicatorsState.Add(indicatorState);
            }
        }
        #endregion

        public override FrameworkElement Control
        {
            get
            {
                // The view and view model are built once, and later reads return the cached
                // control.
                if (_control != null)
                {
                    return _control;
                }

                EnsureFavoriteIndicatorsState();

                // The grid layout may be null if no layout was ever persisted or reported.
                ViewModel = new IndicatorsViewModel(ChartManager, DomainEventManager, IndicatorsVmManager,
                                                    _favoriteIndicatorsState, SystemLog, UserSettingsProvider,
                                                    ProgramManagementContext,ProgramManagementRepository)
                    {
                        GridLayout = _gridLayout
                    };
                // This subscription is the one removed again in OnDisposing.
                ViewModel.PropertyChanged +=
                    OnViewModelPropertyChanged;

                return (_control = new IndicatorsView(ViewModel));
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            // Only GridLayout notifications are copied into the persisted field, and every other
            // property change is ignored.
            if (eventArgs.PropertyName.Equals(ViewModel.GetName(() => ViewModel.GridLayout)))
            {
                _gridLayout = ViewModel.GridLayout;
            }
        }
        #endregion

        /// <summary>
        /// The favorites are saved to the settings and the handler is detached before base disposal
        /// runs.
        /// </summary>
        protected override void OnDisposing()
        {
            UserSettingsProvider.OpenQueue = _favoriteIndicatorsState.ToList();
            ViewModel.PropertyChanged -=
                    OnViewModelPropertyChanged;
            base.OnDisposing();
        }
    }
}
