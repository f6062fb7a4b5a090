/*
 * MEF-exported factory for the testing log view. It overrides LogsModelFactory's caption,
 * description and view type. On request it creates a TestingReportsLogsModel and passes it to
 * MefHost.ShowResource before returning it.
 */
namespace Client.Components
{
  using System;
  using System.ComponentModel.Composition;

  using GarsaVik.Client.Components.Components.TestingReports.Models;
  using GarsaVik.Client.Components.ResourcesLocalization;
  using GarsaVik.Client.Contracts;

  using Client.Contracts;
  using Client.Localization;

  [Export(typeof(IViewFactory))]
  public sealed class TestingReportsLogsModelFactory : LogsModelFactory
  {
    public override string Caption
    {
      get
      {
        // The localized log title with the module-name prefix from AddTitlePrefix.
        return AddinSettings.ModuleName.AddTitlePrefix(Resources.TestingLogDebug_Title);
      }
    }

    public override string Description
    {
      get
      {
        return Resources.TestingLogDebug_Description;
      }
    }

    public override IViewState CreateViewState()
    {
      var entity = new TestingReportsLogsModel();
      MefHost.ShowResource(entity);
      return entity;
    }

    public override Type GetTypeOfView
    {
      get
      {
        return typeof(TestingReportsLogsModel);
      }
    }
  }
}
