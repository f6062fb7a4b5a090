using System;
using System.ComponentModel.Composition;
using GarsaVik.Client.Components.Components.Optimization.Models;

namespace Client.Components
{
    /// <summary>
    /// Makes the log pane of the optimization workspace.
    /// </summary>
    [Export(typeof(Client.Contracts.IViewFactory))]
    public sealed class OptimizationLogsModelFactory : LogsModelFactory
    {
        public override string Caption
        {
            get { return GarsaVik.Client.Components.ResourcesLocalization.Resources.TestingLogDebug_Title; }
        }

        public override GarsaVik.Client.Contracts.IViewState CreateViewState()
        {
            var model = new OptimizationLogsModel();
            MefHost.ShowResource(model);
            return model;
        }

        public override Type GetTypeOfView
        {
            get { return typeof(OptimizationLogsModel); }
        }
    }
}
