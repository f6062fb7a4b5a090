/*
 * Persisted view state for the testing history panel. Table settings are serialized in _settings
 * and created with defaults on first use. On its first access, the Control getter takes a
 * TestingReportsHistoryViewModel from the MEF host, gives it those settings, reinitializes it, and
 * caches a TestingHistoryView around it. The caption is built by AddinSettings.GetApplicationName
 * from a localized title.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Components.Views;
using GarsaVik.Client.ViewModel.Trade.Common;
using Client.Components;
using GarsaVik.Client.Components.ResourcesLocalization;

namespace GarsaVik.Client.Components.Components.TestingReports.Models
{
    [DataContract]
    internal sealed class TestingReportsHistoryModel : ViewStateBase<TestingReportsHistoryViewModel>
    {
        #region Constructors

        public TestingReportsHistoryModel()
            : base(AddinSettings.StaticGuid)
        {
        }

        #endregion

        #region Fields

        private System.Windows.FrameworkElement _control;

        private IPositionsTableViewSettingsVm Settings
        {
            // Creates default settings only when none were deserialized. The instance returned
            // here is the same one that gets serialized.
            get { return _settings ?? (_settings = new PositionsTableViewSettingsVm()); }
        }

        [DataMember]
        private PositionsTableViewSettingsVm _settings;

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

        public override string Name { get { return Caption; } }

        public override string Caption
        {
            // Passes the localized history title through GetApplicationName, and Name reuses the
            // result.
            get { return AddinSettings.GetApplicationName(Resources.HistoryOrdersFactory_HistoryOrdersView); }
        }

        #endregion

        #region Methods

        public override System.Windows.FrameworkElement Control
        {
            get
            {
                // The view model and view are built once, and later reads return the cached
                // control.
                if (_control != null)
                {
                    return _control;
                }

                // Uses the imported host field, which must be composed before the first access.
                ViewModel = _mefHost.ExtractComponent<TestingReportsHistoryViewModel>();

                ViewModel.HistoryUiSettings = Settings;
                // Called after HistoryUiSettings is assigned, so the reinitialisation sees the
                // restored settings.
                ViewModel.Reinit();
                return _control = new TestingHistoryView(ViewModel);
            }
        }

        #endregion

        #endregion
    }
}
