/*
 * A chart view manager exported through MEF for program management, whose time frame availability
 * and activity follow the last trade system attached to the active chart. Opening a chart goes
 * through AdNewChartCommand with the instrument id and no period. The trade-system commands are
 * read from the injected ProgramManagementContext.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Common.UI;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Model.Client.MarketData;

namespace Client.Chart
{
    [Export(typeof (IManagementChartViewManager))]
    public sealed class ManagementChartViewManager : ChartViewManager, IManagementChartViewManager
    {
        /// <summary>
        /// The default instrument id is fixed to one constant GUID for every instance.
        /// </summary>
        public ManagementChartViewManager(IEnumerable<Contracts.ChartTimeFrame> assemblies, Model.Client.IToolsStyleRepository serverOptions, Dictionary<Type, object> arguments, ProgramManagementContext programManagement) : base(assemblies, serverOptions, arguments)
        {
            _tradeSystemsManagementVm = programManagement;
            _defaultInstrumentId = new Guid("FB958E4E-620B-40f9-989E-C895FB4F5595");
        }

        private bool _isTimeFrameEnable;

        /// <summary>
        /// The getter works its value out from the active chart and ignores _isTimeFrameEnable; the
        /// setter only stores the value and raises the change notification.
        /// </summary>
        public override bool IsTimeFrameEnable
        {
            get
            {
                if (ActiveChart != null)
                {
                    // An explicit cast: a last trade system that is not a TradeSystemExVm throws,
                    // and null passes through as null.
                    var tradeSystem = (TradeSystemExVm)ActiveChart.TradeSystems.LastOrDefault();
                    if (tradeSystem != null && tradeSystem.IsActive) return false;
                }
                // Time frames stay available when there is no active chart, no trade system, or an
                // inactive one.
                return true;
            }
            set
            {
                _isTimeFrameEnable = value;
                OnPropertyChanged("IsTimeFrameEnable");
            }
        }

        #region IChartViewManager

        public override void OpenChart(Guid instrumentId)
        {
            // AdNewChartCommand must be assigned before this is called; the second argument passes
            // a null period.
            AdNewChartCommand.SplitAddin(new object[] { instrumentId, null });
        }

        public TwoArgumentCommand<Guid, Period?> AdNewChartCommand { get; set; }

        #endregion IChartViewManager

        #region IChartManager

        private readonly Guid _defaultInstrumentId;

        public Guid DefaultInstrumentId
        {
            get { return _defaultInstrumentId; }
        }

        ProgramManagementContext _tradeSystemsManagementVm;

        public System.Windows.Input.ICommand OnStopTradeSystem
        {
            get { return _tradeSystemsManagementVm.StartTradeSystemCommand; }
        }

        public System.Windows.Input.ICommand OnStartTradeSystem
        {
            get { return _tradeSystemsManagementVm.StartTradeSystemCommand; }
        }

        /// <summary>
        /// False when there is no active chart or it has no trade system; otherwise the activity of
        /// the last trade system.
        /// </summary>
        public bool IsActive
        {
            get
            {
                if (ActiveChart == null) return false;
                var tradeSystem = (TradeSystemExVm)ActiveChart.TradeSystems.LastOrDefault();
                if (tradeSystem == null) return false;
                return tradeSystem.IsActive;
            }
        }

        #endregion IChartManager
    }
}
