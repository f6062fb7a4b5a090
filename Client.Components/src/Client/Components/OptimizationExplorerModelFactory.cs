using System;
using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Components.Components.Optimization.Explorer;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.ResourcesLocalization;

namespace Client.Components
{
    /// <summary>
    /// Makes the explorer pane of the optimization workspace, docked left.
    /// </summary>
    [Export(typeof(IViewFactory))]
    public sealed class OptimizationExplorerModelFactory : IViewFactory
    {
        [Import]
        private IMefHost MefHost { get; set; }

        public ViewDockPosition ValidDockPosition
        {
            get { return ViewDockPosition.Left; }
        }

        public string Caption
        {
            get { return Resources.ProgrammingExplorerFactory_ProgrammingExplorerStrategyView; }
        }

        public string Description
        {
            get { return Caption; }
        }

        public IViewState CreateViewState()
        {
            var model = new OptimizationExplorerModel();
            MefHost.ShowResource(model);
            return model;
        }

        public Uri GetResourceDictionaryUri()
        {
            return null;
        }

        public Type GetTypeOfView
        {
            get { return typeof(OptimizationExplorerModel); }
        }
    }
}
