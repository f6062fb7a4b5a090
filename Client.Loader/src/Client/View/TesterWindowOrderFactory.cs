using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Client.ViewModel.Testing.OrderManagement;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.Testing;
using Model;
using Model.Client;

namespace Client.View
{
    /// <summary>
    /// Makes the order management of each visual test run and hands it to the run's trade view
    /// model, whose position rows open its windows.
    /// </summary>
    [Export(typeof(ITesterWindowOrderFactory))]
    public sealed class TesterWindowOrderFactory : ITesterWindowOrderFactory
    {
        private readonly IUserSettingsProvider userSettingsProvider;

        public TesterWindowOrderFactory(IUserSettingsProvider userSettingsProvider)
        {
            this.userSettingsProvider = userSettingsProvider;
        }

        [Import]
        private IUserInterface UserInterface { get; set; }

        public IWindowOrderManagement Create(IEventManager domainEventManager, IInstrumentsVm instrumentsVm, IUserManager userManager,
            IClientTradeProcessor clientTradeProcessor, IChartManager chartManager, TesterTradeVm tradeVm, IChartViewManager chartViewManager,
            PositionTradeFilter tradeFilter, IExecutionController controller, IWindowOrderManagementSettings settings)
        {
            var orderManagement = new TesterWindowOrderManagement(domainEventManager, userSettingsProvider, instrumentsVm, userManager, clientTradeProcessor,
                chartManager, tradeVm, chartViewManager, tradeFilter, controller, settings, UserInterface);
            tradeVm.SetOrderManagement(orderManagement);
            return orderManagement;
        }
    }
}
