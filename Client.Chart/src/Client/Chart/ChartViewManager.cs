/*
 * Exposes the chart view layout to MEF under IChartViewManager and IChartManager, and supplies the
 * services that its TreeNodeLayout base declares as overridable properties. Every service arrives
 * through a MEF property or field import after the object is built, so none of them is set while
 * the base constructor runs. Setting ChartsManager also passes it on to the tool properties view
 * model.
 */
namespace Client.Chart
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using GarsaVik.Client.ViewModel.Chart;
    using GarsaVik.Client.ViewModel.ProgramManagement;
    using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
    using GarsaVik.Client.ViewModel.Trade;
    using GarsaVik.Client.ViewModel.Workspace;
    using Client.Contracts;
    using Model.Client;

    [Export(typeof(IChartViewManager))]
    [Export(typeof(IChartManager))]
    public class ChartViewManager : TreeNodeLayout
    {
        private IChartsManager chartsManager;
        /// <summary>
        /// Imported straight into the field, because the IndicatorsManager override has only a
        /// getter.
        /// </summary>
        [Import]
        private IIndicatorsVmManager indicatorsManager;
        private IInstrumentsProcessor instrumentsProcessor;
        private TradeViewModelBase tradeVm;
        private IProgramManagementContext programManagementContext;
        private IClientTradeProcessor clientTradeProcessor;
        private IAnalyseContext analyseContext;
        private ISystemLog systemLog;

        /// <summary>
        /// Passes the time frames, tool styles and command map unchanged to the base; all services
        /// come later through imports.
        /// </summary>
        public ChartViewManager(IEnumerable<ChartTimeFrame> dicts, IToolsStyleRepository commandsAccountManager, Dictionary<Type, object> commands) :
            base(dicts, commandsAccountManager, commands)
        {
        }

        [Import]
        internal override IInstrumentsProcessor InstrumentsProcessor
        {
            get { return instrumentsProcessor; }
            set { instrumentsProcessor = value; }
        }

        [Import(typeof(TradeVm))]
        protected override TradeViewModelBase TradeVm
        {
            get { return tradeVm; }
            set { tradeVm = value; }
        }

        [Import(typeof(IProgramManagementContext))]
        public override IProgramManagementContext ProgramManagementContext
        {
            get { return programManagementContext; }
            set { programManagementContext = value; }
        }

        public override IIndicatorsVmManager IndicatorsManager
        {
            get { return indicatorsManager; }
        }

        [Import]
        public override IChartsManager ChartsManager
        {
            get { return chartsManager; }
            protected set
            {
                // The manager is also handed to ToolPropertiesSetter, which must be a
                // ChartToolPropertiesViewModel or the cast throws InvalidCastException.
                chartsManager = value;
                ((ChartToolPropertiesViewModel)ToolPropertiesSetter).ChartsManager = chartsManager;
            }
        }

        public override bool IsAskVisible
        {
            get { return true; }
        }

        public override bool IsAskBidEnabled
        {
            get
            {
                // True only when a chart is active and its InstrumentId is not Guid.Empty, so a
                // chart with no instrument leaves Ask/Bid disabled.
                return ActiveChartViewModel != null && ActiveChartViewModel.InstrumentId != Guid.Empty;
            }
        }

        public override bool IsTimeFrameEnable
        {
            get { return true; }
            // Assignments are ignored; the getter always returns true, whatever was set.
            set { }
        }

        [Import]
        protected override IClientTradeProcessor ClientTradeProcessor
        {
            get { return clientTradeProcessor; }
            set { clientTradeProcessor = value; }
        }

        [Import]
        protected override IAnalyseContext AnalyseContext
        {
            get { return analyseContext; }
            set { analyseContext = value; }
        }

        [Import]
        protected override ISystemLog SystemLog
        {
            get { return systemLog; }
            set { systemLog = value; }
        }
    }
}
