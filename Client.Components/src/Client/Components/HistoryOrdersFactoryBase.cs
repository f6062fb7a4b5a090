/*
 * Defines MEF-exported factories for a history-orders view. The abstract base supplies the dock
 * positions, a localized caption and description, and a null resource-dictionary URI. The sealed
 * subclass adds the module-name prefix to the base caption. Its CreateViewState builds a
 * TestingReportsHistoryModel and passes it to the imported MefHost before returning it.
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
  public abstract class HistoryOrdersFactoryBase : IViewFactory
  {
    /// <summary>
    /// Filled by MEF composition; it is null until then, and CreateViewState in subclasses
    /// dereferences it.
    /// </summary>
    [Import]
    protected IMefHost MefHost { get; set; }

    public ViewDockPosition ValidDockPosition
    {
      get
      {
        // Bitwise OR of the two values, so the view may dock at the bottom or the top.
        return ViewDockPosition.Bottom | ViewDockPosition.Top;
      }
    }

    public virtual string Caption
    {
      get
      {
        return Resources.HistoryOrdersFactory_HistoryOrdersView;
      }
    }

    public virtual string Description
    {
      get
      {
        return Resources.HistoryOrdersFactory_Description;
      }
    }

    public Uri GetResourceDictionaryUri()
    {
      // Null means the factory supplies no extra resource dictionary.
      return null;
    }

    public abstract IViewState CreateViewState();

    public abstract Type GetTypeOfView { get; }
  }

  [Export(typeof(IViewFactory))]
  public sealed class TestingReportsHistoryModelFactory : HistoryOrdersFactoryBase
  {
    public override string Caption
    {
      get
      {
        return AddinSettings.ModuleName.AddTitlePrefix(base.Caption);
      }
    }

    public override string Description
    {
      get
      {
        return Resources.HistoryOrdersFactory_Description;
      }
    }

    public override Type GetTypeOfView
    {
      get
      {
        return typeof(TestingReportsHistoryModel);
      }
    }

    public override IViewState CreateViewState()
    {
      var entity = new TestingReportsHistoryModel();
      // The new entity goes to MefHost.ShowResource before the caller receives it.
      MefHost.ShowResource(entity);
      return entity;
    }
  }
}
