/*
 * Holds the services a testing chart view needs, supplied by MEF through the three Import
 * properties, together with a chart menu element that callers set themselves.
 */
using System.Windows;
using Client.Common;
using Client.Contracts;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Presenter;
using GarsaVik.ResourcesLocalization;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using GarsaVik.Client.LayoutControls.Controls;
using GarsaVik.Model.Client.Settings.Charts;
using System.Windows.Threading;
using Client.ProgramSettings;
using Common.UI;
using GarsaVik.Client.ViewModel.Extensions;
using GarsaVik.Client.ViewModel.Market.Charts;
using GarsaVik.Client.ViewModel.Market.Charts.ChartMenu;
using GarsaVik.Client.ViewModel.Market.Charts.Indicators;
using GarsaVik.Client.ViewModel.Market.Charts.Indicators.Layout;
using GarsaVik.Model;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Market.Charts;
using GarsaVik.Model.Analytic.Indicators;
using GarsaVik.Model.Analytic.Rating;
using GarsaVik.Client.ViewModel.Trade;

namespace GarsaVik.Client.ViewModel.Testing.Charts
{
	public class TestingChartsViewModel : ViewModelBase
	{
		public TestingChartsViewModel()
		{
		}


		/// <summary>
		/// MEF sets imported properties after the constructor returns. They are still null inside
		/// the constructor and can only be used once composition has run.
		/// </summary>
		[Import]
		public ITestingContext TestingContext { get; private set; }

		[Import]
		public IMefHost MefHost { get; private set; }

		[Import]
		public IInstrumentsVm InstrumentsVm { get; private set; }

        /// <summary>
        /// A plain settable property with no change notification, so a binding only picks up the
        /// value that is present when it evaluates.
        /// </summary>
        public FrameworkElement ChartMenu { get; set; }
	}
}
