/*
 * Defines MEF-exported factories for a position-watch view, following the same pattern as the
 * history-orders factories. The abstract base fixes bottom or top docking, gives a localized
 * caption and description, and returns no resource dictionary. The sealed subclass adds the
 * module-name prefix to the caption and creates TestingReportsTradeModel instances, passing each
 * one to MefHost.ShowResource.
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
  public abstract class PositionWatchFactoryBase : IViewFactory
  {
    [Import]
    protected IMefHost MefHost { get; set; }

    public ViewDockPosition ValidDockPosition
    {
      get
      {
        // Bitwise OR: the view may dock at the bottom or the top.
        return ViewDockPosition.Bottom | ViewDockPosition.Top;
      }
    }

    public virtual string Caption
    {
      get
      {
        return Resources.PositionWatchFactory_PositionWatchView;
      }
    }

    public virtual string Description
    {
      get
      {
        return Resources.PositionWatchFactory_Description;
      }
    }

    public Uri GetResourceDictionaryUri()
    {
      return null;
    }

    public abstract IViewState CreateViewState();

    public abstract Type GetTypeOfView { get; }
  }

  [Export(typeof(IViewFactory))]
  public sealed class TestingReportsTradeModelFactory : PositionWatchFactoryBase
  {
    public TestingReportsTradeModelFactory() {}

    public override string Caption
    {
      get
      {
        // The result matches the caption of the model it creates. The model's caption is the same
        // resource string from BaseTradeModel with the same prefix.
        return AddinSettings.ModuleName.AddTitlePrefix(base.Caption);
      }
    }

    public override string Description
    {
      get
      {
        return Resources.PositionWatchFactory_Description;
      }
    }

    public override Type GetTypeOfView
    {
      get
      {
        return typeof(TestingReportsTradeModel);
      }
    }

    public override IViewState CreateViewState()
    {
      var entity = new TestingReportsTradeModel();
      MefHost.ShowResource(entity);
      return entity;
    }
  }
}
