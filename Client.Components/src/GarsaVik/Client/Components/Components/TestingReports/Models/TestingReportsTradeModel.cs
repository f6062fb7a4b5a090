/*
 * Position-watch view state for the testing reports. BaseTradeModel supplies the control and the
 * saved column settings with TestingReportsPositionsViewModel as the view model, and the
 * module-name prefix is added to the caption.
 */
namespace GarsaVik.Client.Components.Components.TestingReports.Models
{
  using System.ComponentModel.Composition;
  using System.Runtime.Serialization;

  using global::Client.Components;

  using GarsaVik.Client.Components.Models;
  using GarsaVik.Client.Components.ResourcesLocalization;

  [DataContract]
  internal sealed class TestingReportsTradeModel : BaseTradeModel<TestingReportsPositionsViewModel>
  {
    public TestingReportsTradeModel() {}

    public override string Caption
    {
      get
      {
        return AddinSettings.ModuleName.AddTitlePrefix(base.Caption);
      }
    }
  }
}
