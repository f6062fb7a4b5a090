namespace Client.Components
{
  using System;
  using System.ComponentModel.Composition;

  using global::Client.Contracts;
  using global::Client.Localization;

  using GarsaVik.Client.Components.ResourcesLocalization;
  using GarsaVik.Client.Contracts;

  [Export(typeof(IViewFactory))]
  public sealed class TestingReportsModelFactory : IViewFactory
  {
    /// <summary>
    /// Null until MEF composition; CreateViewState dereferences it.
    /// </summary>
    [Import]
    private IMefHost MefHost { get; set; }

    public GarsaVik.Client.Contracts.ViewDockPosition ValidDockPosition
    {
      get
      {
        // Unlike the other factories, this one allows only the left dock position.
        return GarsaVik.Client.Contracts.ViewDockPosition.Left;
      }
    }

    public string Caption
    {
      get
      {
        // Caption and Description both return the module name unchanged.
        return AddinSettings.ModuleName;
      }
    }

    public string Description
    {
      get
      {
        return AddinSettings.ModuleName;
      }
    }

    public GarsaVik.Client.Contracts.IViewState CreateViewState()
    {
      // The model sets its Caption from this argument and returns Caption as its Name, so both
      // equal the module name.
      GarsaVik.Client.Components.Components.TestingReports.Models.TestingReportsModel entity = new GarsaVik.Client.Components.Components.TestingReports.Models.TestingReportsModel(AddinSettings.ModuleName);
      MefHost.ShowResource(entity);
      return entity;
    }

    public Uri GetResourceDictionaryUri()
    {
      return null;
    }

    public Type GetTypeOfView
    {
      get
      {
        return typeof(GarsaVik.Client.Components.Components.TestingReports.Models.TestingReportsModel);
      }
    }
  }
}
