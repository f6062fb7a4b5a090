/*
 * Exported through MEF as an IViewFactory, it describes the optimization chart as a
 * document-docked view and creates its state. CreateViewState makes a new OptimizationChartModel
 * and passes it to MefHost.ShowResource before returning it. The model's Control getter reads its
 * own imported MefHost, so the model needs its imports satisfied before its control is built.
 * Caption falls back to an empty string when the resource is null.
 */
using System;
using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Components.Components.Optimization.OptimizationChart.Models;

namespace Client.Components
{
    // ReSharper disable UnusedMember.Global
    [Export(typeof(IViewFactory))]
    public sealed class OptimizationChartModelFactory : IViewFactory
    {
        [Import]
        private IMefHost MefHost { get; set; }

        public ViewDockPosition ValidDockPosition
        {
            get { return ViewDockPosition.Document; }
        }

        public string Caption
        {
            get { return GarsaVik.Client.Components.ResourcesLocalization.Resources.OptimizationChart_Title ?? ""; }
        }

        public string Description
        {
            get { return Components.AssistantManager.FreeDatabase(1275); }
        }

        public IViewState CreateViewState()
        {
            var model = new OptimizationChartModel();
            MefHost.ShowResource(model);
            return model;
        }

        public Uri GetResourceDictionaryUri()
        {
            return null;
        }

        public Type GetTypeOfView
        {
            get { return typeof(OptimizationChartModel); }
        }
    }
}
