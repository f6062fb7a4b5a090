/*
 * Declares a factory that builds order management for a tester window from ten explicit
 * dependencies, among them the tester trade view model, chart managers, instruments and user
 * services.
 */
using Client.Contracts;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.Testing;

namespace GarsaVik.Client.ViewModel.Testing.OrderManagement
{
    /// <summary>
    /// Create returns the IWindowOrderManagement interface, so callers depend on that contract and
    /// not on the concrete type the factory builds.
    /// </summary>
    public interface ITesterWindowOrderFactory
    {
        /// <summary>
        /// All dependencies are passed in explicitly, including the trade filter and execution
        /// controller.
        /// </summary>
        IWindowOrderManagement Create(global::Model.IEventManager domainEventManager,
                                 IInstrumentsVm instrumentsVm,
                                 global::Model.Client.IUserManager userManager,
                                 global::Model.Client.IClientTradeProcessor clientTradeProcessor,
                                 IChartManager chartManager,
                                 TesterTradeVm tradeVm,
                                 IChartViewManager chartViewManager,
                                 PositionTradeFilter tradeFilter,
                                 IExecutionController controller, 
                                 IWindowOrderManagementSettings settings);
    }
}
