/*
 * Supplies the optimization results view to whatever imports IViewFactory. Caption and description
 * both come from the same localized title, docking is allowed in the center or floating, and each
 * CreateViewState call builds a new OptimizationModel. The imported MefHost must be composed
 * before CreateViewState runs, because the new model is passed to it right away.
 */
using System;
using System.ComponentModel.Composition;
using GarsaVik.Client.Components.Components.Optimization.Models;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Components.ResourcesLocalization;
using Client.Contracts;

namespace Client.Components
{
	/// <summary>
	/// Exported under the IViewFactory contract, so MEF hands this class to any importer of
	/// that type. Its view is OptimizationView.
	/// </summary>
	[Export(typeof(IViewFactory))]
	public sealed class OptimizationModelFactory : IViewFactory
	{
		public OptimizationModelFactory()
		{
		}

		[Import]
		private IMefHost MefHost { get; set; }

		public ViewDockPosition ValidDockPosition
		{
			get { return ViewDockPosition.Center | ViewDockPosition.Floating; }
		}

		public string Caption
		{
			get { return Resources.OptimizationResults_Title; }
		}

		public string Description
		{
			get { return Resources.OptimizationResults_Title; }
		}

		public IViewState CreateViewState()
		{
			var viewModel = new OptimizationModel(Resources.OptimizationResults_Title);
			MefHost.ShowResource(viewModel);
			return viewModel;
		}

        /// <summary>
        /// Returns null, so no extra resource dictionary is named for this view.
        /// </summary>
        public Uri GetResourceDictionaryUri() { return null; }

        public Type GetTypeOfView
        {
            get { return typeof(OptimizationModel); }
        }
	}
}
