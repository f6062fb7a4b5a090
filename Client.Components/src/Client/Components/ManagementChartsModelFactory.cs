using System;
using System.ComponentModel.Composition;
using Client.Components.Properties;
using Client.Contracts;
using GarsaVik.Client.Components.Components.ProgramManagement.Charts;
using GarsaVik.Client.Contracts;

namespace Client.Components
{
    /// <summary>
    /// MEF exports this as an IViewFactory, the workspace entry that opens the chart management
    /// document.
    /// </summary>
    [Export(typeof (IViewFactory))]
    public sealed class ManagementChartsModelFactory : IViewFactory
    {
        /// <summary>
        /// Filled in by MEF composition, so it is null until the container has composed this part.
        /// </summary>
        [Import]
        private IMefHost MefHost { get; set; }

        public GarsaVik.Client.Contracts.ViewDockPosition ValidDockPosition
        {
            get { return ViewDockPosition.Document; }
        }

        public string Caption
        {
            get { return NetworkScope.ProgramSettings_MainPane_Programming; }
        }

        public string Description
        {
            get { return Caption; }
        }

        /// <summary>
        /// The new model is shown through the host first, then returned as the view state.
        /// </summary>
        public IViewState CreateViewState()
        {
            ManagementChartsModel model = new ManagementChartsModel();
            MefHost.ShowResource(model);
            return model;
        }

        public Uri GetResourceDictionaryUri()
        {
          return null;
        }

        public Type GetTypeOfView
        {
            get { return typeof(ManagementChartsModel); }
        }
    }
}
