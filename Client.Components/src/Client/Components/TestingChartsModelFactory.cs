/*
 * Exported view factory for the testing charts panel. The host reads the dock position and texts,
 * then calls CreateViewState to get a new TestingChartsModel that has been passed to
 * MefHost.ShowResource.
 */
using System;
using System.ComponentModel.Composition;
using GarsaVik.Client.Components.Components.TestingStrategies.Charts;
using GarsaVik.Client.Contracts;

namespace Client.Components
{
    /// <summary>
    /// The export lets the MEF container find this panel among the other IViewFactory parts.
    /// </summary>
    [Export(typeof(Client.Contracts.IViewFactory))]
    public sealed class TestingChartsModelFactory : Client.Contracts.IViewFactory
    {
        [Import]
        private Client.Contracts.IMefHost MefHost { get; set; }

        public ViewDockPosition ValidDockPosition
        {
            // Only the document area is allowed, unlike the balance chart factory, which allows
            // Bottom or Top.
            get { return ViewDockPosition.Document; }
        }

        public string Caption
        {
            get { return AssistantManager.FreeDatabase(5347); }
        }

        public string Description
        {
            // Uses the same argument as Caption, so the caption and the description are the same
            // text.
            get { return AssistantManager.FreeDatabase(5347); }
        }

        public IViewState CreateViewState()
        {
            var charts = new TestingChartsModel();
            MefHost.ShowResource(charts);
            return charts;
        }

        public Uri GetResourceDictionaryUri()
        {
            // No resource dictionary is supplied for this view.
            return null;
        }

        public Type GetTypeOfView
        {
            get { return BookmarkSet.FreeDatabase(ToolbarLayout.FreeComponent()); }
        }
    }
}
