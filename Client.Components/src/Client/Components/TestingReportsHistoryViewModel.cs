/*
 * Filters testing-context notifications before the base history view model handles them: only
 * TestingId changes pass, and they are dropped while a selected environment exists that has not
 * been started.
 */
namespace Client.Components
{
  using System.ComponentModel;
  using System.ComponentModel.Composition;

  using GarsaVik.Client.Contracts;
  using GarsaVik.Client.ViewModel.Testing;

  using Client.Contracts;
  using Client.Localization;

  public sealed class TestingReportsHistoryViewModel : TestingHistoryViewModel
  {
    protected override void TestingContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.GetNormalizedPropertyName() == "TestingId")
      {
        // With no selected environment, the change goes straight to the base handler.
        if (TestingContext.SelectedEnvironmentVm != null)
        {
          if (!TestingContext.SelectedEnvironmentVm.WasStarted)
          {
            return;
          }
        }
        base.TestingContextOnPropertyChanged(sender, e);
      }
    }
  }
}
