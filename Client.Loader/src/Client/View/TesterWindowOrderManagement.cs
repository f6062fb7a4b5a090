using System;
using Client.Contracts;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.Testing;
using Model;
using Model.Client;

namespace Client.View
{
    /// <summary>
    /// The order management of a visual test run: the order windows of the run's trade account, for
    /// the directions the run allows, an order without instrument taking the instrument of the
    /// tester's active chart. Trade commands can run while the run goes on (not while it is paused
    /// or over); the run's status changes announce it.
    /// </summary>
    public class TesterWindowOrderManagement : WindowOrderManagement
    {
        private readonly IChartManager chartManager;
        private readonly IChartViewManager chartViewManager;
        private readonly PositionTradeFilter tradeFilter;
        private readonly IExecutionController controller;
        private readonly IWindowOrderManagementSettings settings;

        public TesterWindowOrderManagement(IEventManager eventManager, IUserSettingsProvider userSettingsProvider, IInstrumentsVm instrumentsVm,
            IUserManager userManager, IClientTradeProcessor clientTradeProcessor, IChartManager chartManager, TesterTradeVm tradeVm,
            IChartViewManager chartViewManager, PositionTradeFilter tradeFilter, IExecutionController controller, IWindowOrderManagementSettings settings,
            IUserInterface userInterface)
            : base(eventManager, userSettingsProvider, null)
        {
            InstrumentsVm = instrumentsVm;
            UserManager = userManager;
            ClientTradeProcessor = clientTradeProcessor;
            TradeVm = tradeVm;
            UserInterface = userInterface;
            this.chartManager = chartManager;
            this.chartViewManager = chartViewManager;
            this.tradeFilter = tradeFilter;
            this.controller = controller;
            this.settings = settings;
            controller.StatusChanged += OnStatusChanged;
        }

        public override bool CanExecuteTradeCommand
        {
            get { return base.CanExecuteTradeCommand && controller.Status == ExecutionStatus.Started; }
        }

        protected override IChartManager ChartManager
        {
            get { return chartManager; }
        }

        protected override IWindowOrderManagementSettings Settings
        {
            get { return settings; }
        }

        protected override PositionTradeFilter TradeFilter
        {
            get { return tradeFilter; }
        }

        protected override InstrumentVm InstrumentOf(Guid symbol)
        {
            if (symbol == Guid.Empty && chartViewManager.ActiveChartViewModel != null)
            {
                symbol = chartViewManager.ActiveChartViewModel.InstrumentId;
            }
            return base.InstrumentOf(symbol);
        }

        protected override void OnDispose()
        {
            controller.StatusChanged -= OnStatusChanged;
        }

        private void OnStatusChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("CanExecuteTradeCommand");
        }
    }
}
