/*
 * Holds the serializable state of the testing history panel. It persists the positions table
 * settings and builds the view the first time Control is read. The view model comes from MefHost,
 * receives the settings and is reinitialized. It is then wrapped in a TestingHistoryView, which is
 * cached for later reads.
 */
using System.Runtime.Serialization;
using Client.Components;
using Client.Contracts;
using GarsaVik.Client.Components.Views;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.Trade.Common;
using System.ComponentModel.Composition;
using GarsaVik.Client.Components.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Testing;

namespace GarsaVik.Client.Components.Components.TestingStrategies.History.Models
{
    [DataContract]
    internal sealed class TestingHistoryModel : ViewStateBase<TestingHistoryViewModel>
    {
        public TestingHistoryModel()
            : base(AddinSettings.versionList)
        {
        }

        private System.Windows.FrameworkElement _control;
        /// <summary>
        /// Persisted with the panel state, and it may be null after deserialization, which the
        /// Settings getter covers.
        /// </summary>
        [DataMember]
        private PositionsTableViewSettingsVm _settings;

        [Import]
        IMefHost MefHost { get; set; }

        IPositionsTableViewSettingsVm Settings
        {
            get
            {
                // Data contract deserialization runs no constructors or field initializers, so a
                // default is created here on first use.
                return _settings ?? (_settings = new PositionsTableViewSettingsVm());
            }
        }

        #region ViewStateBase

        public override string Caption
        { get { return VectorInvoker.FreeDatabase(AssistantManager.FreeDatabase(3110), Resources.HistoryOrdersFactory_HistoryOrdersView); } }

        public override string Name
        { get { return Caption; } }

        public override System.Windows.FrameworkElement Control
        {
            get
            {
                if (_control != null)
                    return _control;
                ViewModel = MefHost.FreeComponent<TestingHistoryViewModel>();
                ViewModel.HistoryUiSettings = Settings;
                ViewModel.Reinit();
                return _control = new TestingHistoryView(ViewModel);
            }
        }

        #endregion
    }
}
