/*
 * Builds the optimization toolbar lazily. The first read of Control creates an
 * OptimizationToolBarVm from the imported services, passes it to MefHost and wraps it in an
 * OptimizationToolBarView, and later reads return that same control. All imports must be composed
 * before Control is first read.
 */
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.Optimization;
using GarsaVik.Client.ViewModel.Testing;
using System.ComponentModel.Composition;
using GarsaVik.Model.Client;
using Client.Contracts;
using Model;
using Model.Client;
using Client.ProgramSettings;
using System.Windows;
using System.Runtime.Serialization;

namespace GarsaVik.Client.Components.Components.Optimization.ToolBar
{
	[DataContract]
	public class OptimizationToolBarModel : ViewStateBase<OptimizationToolBarVm>
	{
        private FrameworkElement _control;

		[Import]
		private ITestingContext TestingContext { get; set; }

		[Import]
		private IDomainEventManager DomainEventManager { get; set; }

		[Import]
		private IMefHost MefHost { get; set; }

		[Import]
		private IProgramSettings ProgramSettings { get; set; }

        [Import]
        private IInstrumentsProcessor InstrumentsProcessor { get; set; }

        [Import]
        private IClientHistoryPositionProcessor ClientHistoryPositionProcessor { get; set; }

        [Import]
        private IClientTradeProcessor ClientTradeProcessor { get; set; }

		public override FrameworkElement Control
		{
			get
			{
                // Only the first read gets past this check, so the view model is created once per
                // instance.
                if (_control != null) return _control;
                // InstrumentsProcessor is cast to IServerTime, so the exported processor has to
                // implement that interface or this throws InvalidCastException.
                ViewModel = new OptimizationToolBarVm(DomainEventManager, ProgramSettings, (IServerTime)InstrumentsProcessor, ClientHistoryPositionProcessor,
                    ClientTradeProcessor, TestingContext);

                MefHost.ShowResource(ViewModel);
                return _control ?? (_control = new OptimizationToolBarView(ViewModel));
			}
		}
	}
}
