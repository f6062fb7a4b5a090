/*
 * Persisted view state for the strategy parameters panel. The Control getter builds the UI lazily.
 * On first access it takes a ManagementParametersViewModel from the imported MEF host, wraps it in
 * a ParametersView, and caches that control for every later access. DockPosition records the
 * panel's dock side and forwards changes to that view model.
 */
using System.Windows;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using Client.Components;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.View.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement;

namespace GarsaVik.Client.Components.Components.ProgramManagement.Parameters.Models
{
    [DataContract]
    public class ManagementParametersModel : ViewStateBase<ManagementParametersViewModel>, IDockPositionAware
    {
        #region Fields

        private FrameworkElement _control;
        private ViewDockPosition _dockPosition;

        #endregion


        #region Constructors

        /// <summary>
        /// Passes AddinSettings.StaticGuid to the base constructor, which it shares with the other
        /// add-in view states.
        /// </summary>
        public ManagementParametersModel()
            : base(AddinSettings.StaticGuid)
        {
        }

        #endregion

        #region Aggregation Fields

        private IMefHost _mefHost;

        #endregion


        #region MEF Import Properties

        [Import]
        private IMefHost MefHost
        {
            set { _mefHost = value; }
            get { return _mefHost; }
        }

        #endregion


        #region IViewStateProvider Members

        #region Properties

        public override string Caption
        {
            get { return GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.Parameters_ATSManagment_Title; }
        }

        /// <summary>
        /// Name mirrors Caption.
        /// </summary>
        public override string Name { get { return Caption; } }

        #endregion


        #region Methods

        public override FrameworkElement Control
        {
            get
            {

                // The view model and view are created only once, and later reads reuse them.
                if (_control != null)
                {
                    return _control;
                }

                // Uses the imported host field, so composition must have happened before the first
                // access.
                ViewModel = _mefHost.ExtractComponent<ManagementParametersViewModel>();

                return _control = new ParametersView(ViewModel);
            }
        }

        #endregion

        #endregion


        public ViewDockPosition DockPosition
        {
            get { return _dockPosition; }
            set
            {
                // Assigning the same value again does nothing and is not forwarded.
                if (_dockPosition == value)
                {
                    return;
                }

                _dockPosition = value;

                // ViewModel is assigned in the Control getter. Changing the position before that
                // getter has run reaches a ViewModel that this class has not set.
                ViewModel.DockPosition = _dockPosition;
            }
        }

    }
}
