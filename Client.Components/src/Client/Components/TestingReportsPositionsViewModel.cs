/*
 * Filters testing-context notifications before the base positions view model sees them. Only
 * SelectedEnvironmentVm changes are passed on, and they are passed on only when the selection is
 * null or the selected environment has started.
 */
using System.ComponentModel;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Workspace;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming;
using GarsaVik.Server.DTO;

namespace Client.Components
{
    public sealed class TestingReportsPositionsViewModel : TestingPositionsViewModel
    {
        #region Public methods

        public TestingReportsPositionsViewModel()
        {
        }

        #endregion //Public methods

        protected override void TestingContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedEnvironmentVm")
            {
                // An environment that is selected but not yet started returns here, so the base
                // handler never runs for that change.
                if (TestingContext.SelectedEnvironmentVm != null && !TestingContext.SelectedEnvironmentVm.WasStarted)
                    return;
                
                base.TestingContextOnPropertyChanged(sender, e);
            }
        }
    }
}
