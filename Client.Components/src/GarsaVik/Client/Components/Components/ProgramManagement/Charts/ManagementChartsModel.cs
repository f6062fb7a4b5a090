/*
 * Keeps the program-management charts pane and what it must restore: the saved chart states, the
 * trade systems started on them and a templates path. These travel through data-contract
 * serialization, while the WPF control is built lazily on the first read of Control. Building the
 * control creates the chart menu and view model, rebuilds one chart view per saved state, then
 * re-adds the saved trade systems, either at once when the trade processor has a current account
 * or after the next InstrumentsAddedEvent. Before serialization, OnSerializing rewrites the saved
 * lists from the live view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using GarsaVik.Client.Chart;
using GarsaVik.Client.Components.Components.MarketAnalysis.ChartMenu;
using GarsaVik.Client.Components.Components.ProgramManagement.Systems.Models;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.View.ProgramManagement.Charts;
using GarsaVik.Client.ViewModel.AdditionsToChart;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ProgramManagement.Charts;
using GarsaVik.Model.Client.DataAccess;
using global::Model;

namespace GarsaVik.Client.Components.Components.ProgramManagement.Charts
{
    [DataContract]
    public class ManagementChartsModel : ViewStateBase<ManagementChartsViewModel>
    {
        #region Fields

        /// <summary>
        /// Saved states of the open charts; read once when the control is built and overwritten
        /// from the view model on each serialization.
        /// </summary>
        [DataMember]
        private List<ChartViewState> _charts;

        /// <summary>
        /// Trade systems to re-add, each tied to a chart by ChartId and to a parameter set by
        /// AppliedSetId.
        /// </summary>
        [DataMember]
        private List<StartedTradeSystem> _tradeSystems;

        /// <summary>
        /// Handed to ChartTemplateCommands, which builds the template save and load commands for
        /// the chart menu.
        /// </summary>
        [DataMember]
        private string _templatesPath;

        /// <summary>
        /// Not a data member, so it is null after deserialization and Control builds the view
        /// again.
        /// </summary>
        private FrameworkElement _control;

        #endregion Fields

        #region Constructors

        public ManagementChartsModel() 
            : base(global::Client.Components.AddinSettings.ID)
        {
        }

        #endregion Constructors

        #region Properties

        #region MEF Mechanism

        [Import]
        private IManagementChartViewManager ManagementChartViewManager { get; set; }

        [Import]
        protected IInstrumentsVm InstrumentsVm { get; set; }

        #region Необходимые из MEF

        [Import]
        private global::Client.Contracts.IMefHost MefHost { get; set; }
        
        [Import]
        private global::Model.Client.IClientTradeProcessor ClientTradeProcessor { get; set; }
        
        [Import]
        private global::Model.IEventManager DomainEventManager { get; set; }

        [Import]
        private global::Model.Client.IUserManager UserManager { get; set; }

        [Import]
        private global::Model.Client.ISystemLog SystemLog { get; set; }
        
        [Import]
        private global::Model.Client.IInstrumentsProcessor InstrumentProcessorFactory { get; set; }

        [Import]
        private global::Client.ProgramSettings.IProgramSettings ProgramSettings { get; set; }
        #endregion Необходимые из MEF

        #endregion MEF Mechanism
        #endregion

        #region IViewState Members

        /// <inheritdoc />
        public override String Caption { get { return global::Client.Components.AssistantManager.FreeDatabase(2648); } }

        /// <inheritdoc />
        public override String Name { get { return Caption; } }

        /// <inheritdoc />
        public override FrameworkElement Control
        {
            get
            {
                // Later reads return the same control, so the restore steps below run once per
                // instance.
                if (_control != null) return _control;

                var chartTemplateCommands = new ChartTemplateCommands(ManagementChartViewManager, InstrumentProcessorFactory, _templatesPath, SystemLog, UserManager, ProgramSettings);
                // SetActiveChartInstrument is passed as a callback so the menu can change the
                // active chart's instrument.
                var resourceSettings = new global::Client.Components.ChartMenuViewModel(ManagementChartViewManager, chartTemplateCommands.SaveTemplateCommand, chartTemplateCommands.LoadTemplateCommand,InstrumentsVm, SetActiveChartInstrument);

                ViewModel = global::Client.Contracts.MefHostExtensions.FreeComponent<ManagementChartsViewModel>(MefHost);
                ViewModel.ChartMenu = new ChartMenuView(resourceSettings);

                _control = new ManagementChartsView(ViewModel);

                // Each saved chart gets its imports, then the shared chart view manager builds its
                // view from the saved state (001 ChartViewState has no view of its own).
                if (_charts != null)
                    foreach (var chart in _charts)
                    {
                        MefHost.ShowResource(chart);
                        var chartView = ManagementChartViewManager.CreateChartView(chart);
                        ViewModel.Charts.Add(chartView);
                    }

                // A null or empty list skips both the immediate add and the event subscription.
                if (_tradeSystems != null && _tradeSystems.Count > 0)
                {
                    //если в клиенте, то сразу добавляем раскрытие
                    if (ClientTradeProcessor.HasCurrentAccount)
                        AddTradeSystems();
                    else
                        //иначе сначала ждём, пока добавится менеджер стратегий, после чего отобразятся стратегии, прилинкованные к любым окнам
                        DomainEventManager.ShowPane<global::Model.Client.InstrumentsAddedEvent>(OnTradeSystemManagerAdded);
                }

                return _control;
            }
        }

        /// <summary>
        /// Does nothing while the manager has no active chart.
        /// </summary>
        private void SetActiveChartInstrument(Guid id)
        {
            if (ManagementChartViewManager.ActiveChart != null)
            {
                ManagementChartViewManager.ActiveChartView.SetInstrument(id);
            }
        }

        private void AddTradeSystems()
        {
            // Recreates each saved system on the chart with its ChartId and its applied parameter
            // set; ViewModel exists by then because both callers run only after Control has built
            // it.
            foreach (var tradeSystem in _tradeSystems)
                ViewModel.CreateAndAdd(tradeSystem.Id, tradeSystem.ChartId, tradeSystem.AppliedSetId);
        }

        private void OnTradeSystemManagerAdded(global::Model.Client.InstrumentsAddedEvent manager)
        {
            // The handler unsubscribes itself first, so the saved systems are added on the first
            // InstrumentsAddedEvent only.
            DomainEventManager.ResolveAddin<global::Model.Client.InstrumentsAddedEvent>(OnTradeSystemManagerAdded);
            AddTradeSystems();
        }

        #endregion IViewState Members

        #region ISupportSerialization Members
        
        /// <exclude />
        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // If Control was never read there is no view model, and the lists loaded at
            // deserialization are written back unchanged.
            if (ViewModel == null)
                return;

            _charts = ViewModel.Charts.Select(GetChartState).ToList();
            // Flattens every chart's trade systems into one list. For example, two charts running
            // three and one systems give four entries, each carrying the ChartId of its chart.
            _tradeSystems = new List<StartedTradeSystem>();
            foreach (var item in ViewModel.Charts)
            foreach (var statable in item.ViewModel.TradeSystems)
                _tradeSystems.Add(new StartedTradeSystem()
                                          {
                                              ChartId = item.ViewModel.ChartId,
                                              AppliedSetId = statable.AppliedParameterSet.Id,
                                              Id = statable.Id
                                          });
        }

        private static ChartViewState GetChartState(IChartView view)
        {
            // Every chart view must implement IStateful<IViewState> and return a ChartViewState,
            // otherwise these casts throw InvalidCastException during serialization.
            return (ChartViewState)((IStateful<IViewState>)view).GetState();
        }
        #endregion ISupportSerialization Members
    }
}
