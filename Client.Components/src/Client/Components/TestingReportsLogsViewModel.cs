/*
 * Relays testing-context property changes to the base logs view model only for
 * SelectedEnvironmentVm, and only when no environment is selected or the selected one has already
 * started. Every other property name is dropped without reaching the base handler.
 */
using System.ComponentModel;
using Common.UI;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Client.ViewModel.Workspace;
using GarsaVik.Model.MarketData;

namespace Client.Components
{
    public sealed class TestingReportsLogsViewModel : TestingLogsViewModel
    {
        #region Public methods

        public TestingReportsLogsViewModel()
        {
           
        }

        #endregion //Public methods

        protected override void TestingContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedEnvironmentVm")
            {
               // A null selection still goes to the base handler; only a selected environment
               // whose WasStarted is false is skipped.
               if (TestingContext.SelectedEnvironmentVm != null && !TestingContext.SelectedEnvironmentVm.WasStarted)
                return;

                base.TestingContextOnPropertyChanged(sender, e);
            }
        }
    }
}
