/*
 * Supplies the optimization parameters panel through the IViewFactory contract, docked on the left
 * only. Each CreateViewState call makes a new OptimizationParametersModel and hands it to the
 * imported MefHost, which has to be composed first.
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
	/// This class shares the IViewFactory export with OptimizationModelFactory, so importers of that
	/// contract receive both.
	/// </summary>
	[Export(typeof(IViewFactory))]
	public sealed class OptimizationParametersModelFactory : IViewFactory
	{
		public OptimizationParametersModelFactory()
		{
		}

		[Import]
		private IMefHost MefHost { get; set; }

		public ViewDockPosition ValidDockPosition
		{
			get { return ViewDockPosition.Left; }
		}

		public string Caption
		{
			// Falls back to an empty string when the localized parameters title is null, while
			// Description is returned as is.
			get { return GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.Parameters_Title ?? ""; }
		}

		public string Description
		{
			get { return Resources.ToolBlock_Optimization_Parameters_CommandText; }
		}

		public IViewState CreateViewState()
		{
			var viewModel = new OptimizationParametersModel();
			MefHost.ShowResource(viewModel);
			return viewModel;
		}

        public Uri GetResourceDictionaryUri() { return null; }

        public Type GetTypeOfView
        {
            get { return typeof(OptimizationParametersModel); }
        }
	}
}
