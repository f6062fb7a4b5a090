/*
 * Connects the program management context to chart views and trade system view models. When the
 * context is injected, the setter installs four commands on it, and the handlers below carry them
 * out. The handlers attach, start, rebuild or remove trade systems on the charts held in Charts.
 * They also keep the context's TradeSystemsInWork list in step with what each chart shows. Most
 * handlers read ChartsManager.ActiveChart and the context's selection, so the context must be set
 * before any command runs.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.Charts
{
	using System.Linq;
	using System.Windows;
	using System;
	using System.Collections.ObjectModel;
	using System.ComponentModel.Composition;
	using global::Client.Contracts;
	using global::Common.UI;
	using global::Model;
	using global::Model.Client;
	using NLog;
	using ViewModel.Chart;
	using ViewModel.Market;
	using ViewModel.ProgramManagement.TradeSystems;
	using ViewModel.Trade;

	public sealed class ManagementChartsViewModel : ViewModelBase
	{
	    /// <summary>
	    /// Backing field for ProgramManagementContext; it is written only by that property's
	    /// setter, which also installs the commands.
	    /// </summary>
	    private IProgramManagementContext _programManagementContext;
	    /// <summary>
	    /// Created on the first call to IpaStoplossWarning and reused on later calls.
	    /// </summary>
	    private IUserSettingsRepository _settingRepository;

		public FrameworkElement ChartMenu { get; set; }
		[Import]
		public IInstrumentsVm InstrumentsVm { get; private set; }

        [Import]
		public IManagementChartViewManager ChartViewManager { get; private set; }


        [Import]
	    IMefHost MefHost
		{
			get;
			set;
		}


        [Import]
        TradeVm TradeVm
		{
			get;
			set;
		}


        [Import]
        IClientTradeProcessor ClientTradeProcessor
        {
            get;
            set;
        }


        [Import]
        ISystemLog SystemLog
        {
            get;
            set;
        }


        [Import]
        IInstrumentsProcessor InstrumentsProcessor
        {
            get;
            set;
        }


        [Import]
        IManagementChartViewManager ChartsManager
		{
			get;
			set;
		}


        [Import]
        IUserManager UserProcessor
		{
			get;
			set;
		}


        [Import]
        GarsaVik.Model.Client.Chart.IBarSeriesFactory BarSeriesFactory
        {
            get;
            set;
        }


        [Import]
        IBinariesRepository ProgramManagementRepository
        {
            get;
            set;
        }


        [Import]
        IClientHistoryPositionProcessor ClientHistoryPositionProcessor
        {
            get;
            set;
        }


        [Import]
        public IProgramManagementContext ProgramManagementContext
        {
            get
            {
                return _programManagementContext;
            }
            // A non-null context gets this view model's commands through SetData. Setting null
            // only clears the field and leaves the commands on whichever context already holds
            // them.
            set
            {
                _programManagementContext = value;

                if (_programManagementContext != null)
                {
                    SetData();
                }
            }
        }

        /// <summary>
        /// Used only by IpaStoplossWarning to build the user settings repository.
        /// </summary>
        [Import]
        public ConditionAttributeFunctionType RepositoryFactory
        {
            get;
            set;
        }

        /// <summary>
        /// The handlers look up charts here by ChartId, so CreateAndAdd does nothing for a chart
        /// that was never added to this collection.
        /// </summary>
        private readonly ObservableCollection<IChartView> _charts = new ObservableCollection<IChartView>();
        public ObservableCollection<IChartView> Charts { get { return _charts; } }

        /// <summary>
        /// Логгер
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Устанавливаем полученные данные
        /// </summary>
        private void SetData()
        {
            // Each command pairs an execute handler with the matching can-execute check in this
            // class.
            ProgramManagementContext.AddToExecutionCommand = new DelegateCommand(AddToExecutionExecute, AddToExecutionCanExecute);
            ProgramManagementContext.StartTradeSystemCommand = new DelegateCommand(StartTradeSystemExecute, StartTradeSystemCanExecute);
            ProgramManagementContext.RemoveFromExecutionCommand = new DelegateCommand(RemoveFromExecutionExecute, RemoveFromExecutionCanExecute);

		    // Rebuild is always enabled; its argument is the id of the trade system to rebuild.
		    ProgramManagementContext.RebuildTradeSystemCommand = new TypedCommand<Guid>(RebuildTradeSystemCommand, arg => true);
		}

        /// <summary>
        /// Позволяет проверить возможность добавления системы на выполнение
        /// </summary>
        /// <returns>Параметр доступности</returns>
        public bool AddToExecutionCanExecute()
        {
            if (ChartsManager != null)
            {
                // With no active chart, adding is allowed because AddToExecutionExecute then opens
                // a new chart first.
                if (ChartsManager.ActiveChart == null) return true;

                // Only the last system on the chart is checked. An entry that is not a
                // TradeSystemExVm becomes null through the as-cast and counts as inactive.
                var lastTradeSystem = ChartsManager.ActiveChart.TradeSystems.LastOrDefault() as TradeSystemExVm;
                var isActive = lastTradeSystem != null && lastTradeSystem.IsActive;

                // Attaching the system that is already last on the active chart is refused.
                if (lastTradeSystem != null && ProgramManagementContext.SelectedInfo != null)
                    if (lastTradeSystem.Id == ProgramManagementContext.SelectedInfo.Id)
                        return false;

                // Example: selected system A on a chart whose last system is an inactive B gives
                // true, while an active B gives false.
                return ProgramManagementContext.SelectedInfo != null && ChartViewManager.ActiveChart != null && !isActive;
            }

            // Without an imported ChartsManager the command stays disabled.
            return false;
        }

        private void RebuildTradeSystemCommand(Guid tsToRebuildId)
        {
            foreach (var chart in Charts)
            {
                // Only the first matching system per chart is replaced, and charts without it are
                // skipped.
                var oldTs = chart.ViewModel.TradeSystems.FirstOrDefault(t => t.Id == tsToRebuildId);
                if (oldTs != null)
                {
                    // The applied set's id and title are captured now because the old view model
                    // is disposed at the end.
                    var appliedParameterSetId = oldTs.AppliedParameterSet.Id;
                    var appliedParameterSetTitle = oldTs.AppliedParameterSet.Title;
                    // If the manager no longer knows this id, the chart keeps its old system
                    // untouched.
                    var infoVm = ProgramManagementContext.ProgramsVmManager.GetTradeSystem(tsToRebuildId);
                    if (infoVm != null)
                    {
                        var instrumentId = chart.ViewModel.InstrumentId;
                        var period = chart.ViewModel.Period;
                        var newTsVm = new TradeSystemExVm(infoVm, instrumentId, period, chart.ViewModel.ChartModel);
                        MefHost.ShowResource(newTsVm); //трансляция инжекций в Property-ы ViewModel
                        var paramsApplied = false;
                        // Sets are matched by id first, then by title, then the default set is
                        // used. Example: if the old set had id X and title "Fast" and the rebuilt
                        // system has no X but has "Fast", the "Fast" set is applied.
                        foreach (var ps in newTsVm.ParameterSets)
                        {
                            if (ps.Id == appliedParameterSetId)
                            {
                                newTsVm.ApplyParameterSet(ps);
                                paramsApplied = true;
                                break;
                            }
                        }

                        if (!paramsApplied)
                        {
                            foreach (var ps in newTsVm.ParameterSets)
                            {
                                if (ps.Title == appliedParameterSetTitle)
                                {
                                    newTsVm.ApplyParameterSet(ps);
                                    paramsApplied = true;
                                    break;
                                }
                            }
                        }

                        if (!paramsApplied)
                        {
                            // If no set is marked default, FirstOrDefault passes null to
                            // ApplyParameterSet.
                            newTsVm.ApplyParameterSet(newTsVm.ParameterSets.FirstOrDefault(p => p.IsDefault));
                        }

                        // The new system joins the working list first. Clear then removes every
                        // system on the chart, not only the old one.
                        ProgramManagementContext.TradeSystemsInWork.Add(newTsVm);
                        chart.ViewModel.TradeSystems.Clear();
                        chart.ViewModel.TradeSystems.Add(newTsVm);
                        // The cast requires the old entry to be a TradeSystemExVm; any other type
                        // throws InvalidCastException.
                        ProgramManagementContext.TradeSystemsInWork.Remove((TradeSystemExVm)oldTs);
                        // Disposal comes last, after the old system has left both the chart and
                        // the working list.
                        oldTs.Dispose();
                    }
                }
            }
        }

        private void AddToExecutionExecute()
        {
            if (ProgramManagementContext.SelectedInfo != null)
            {
                // Если пользователь пытается прикрепить систему, которая уже была удалена, то обновляем дерево,
                // и прерываем выполнение.
                var selectedId = ProgramManagementContext.SelectedInfo.Id;
                // The repository is reread on each call, so a system deleted since the tree was
                // built is caught here.
                if (!ProgramManagementRepository.FindAll().Any(t => t.Id == selectedId))
                {
                    var message = string.Format(ResourcesLocalization.Resources.ProgramManagement_Deleted_TradeSystem_Info,
                                                ProgramManagementContext.SelectedInfo.Header);
                    SolutionOptionsClientScope.ClearSymbol(message, GarsaVik.Model.Client.Login.Enums.MessageType.Normal, false)
                                              .OpenQueue();

                    ProgramManagementContext.RemoveTradeSystemCommand.SplitAddin(true);
                    return;
                }
            }

            if (ChartsManager.ActiveChart == null) // создаём новый график, чтобы на нем прикрепить торговую систему
            {
                // The selected timeframe string becomes the period of the new chart, which opens
                // on the selected instrument.
                var period = GarsaVik.Model.Client.MarketData.Period.Parse(ProgramManagementContext.SelectedTimeframe);
                var chartCreated = ProgramManagementContext.ChartViewManager.AdNewChartCommand.SplitAddin
                    (new object[] { ProgramManagementContext.SelectedInstrumentId, period });
                // The system is attached only if chart creation reports success. The chart id is
                // taken from the context's SelectedChart.
                if (chartCreated && ProgramManagementContext.SelectedInfo != null)
                {
                    CreateAndAdd(ProgramManagementContext.SelectedInfo.Id, ProgramManagementContext.SelectedChart.ViewModel.ChartId, Guid.Empty);
                }
            }
            else
            {
                // If the selected system already runs elsewhere, the duplicate command must return
                // true or nothing is attached.
                if (ProgramManagementContext.TradeSystemsInWork.Any(ts => ts.Model.Id == ProgramManagementContext.SelectedInfo.Id))
                {
                    if (!ProgramManagementContext.DuplicateTradeSystemCommand.SplitAddin())
                        return;
                }
                else if (ChartsManager.ActiveChart.TradeSystems.Count > 0)
                {
                    // A chart that already carries a system is left alone; a new chart with the
                    // default instrument and a null period is opened instead. A false result
                    // aborts.
                    if (!ProgramManagementContext.ChartViewManager.AdNewChartCommand.SplitAddin
                        (new object[] { ProgramManagementContext.ChartViewManager.DefaultInstrumentId, null }))
                        return;
                }

                // Only a TradeSystemInfoVm selection goes on, and its id, not SelectedInfo's, is
                // what gets attached.
                var id = ProgramManagementContext.SelectedProgram as TradeSystemInfoVm;
                if (id == null) return;

                // Read after any chart creation above, so it names whichever chart is active at
                // this point.
                var chartId = ChartViewManager.ActiveChart.ChartId;
                var infoVm = ProgramManagementContext.SelectedProgram;
                CreateAndAdd(infoVm.Id, chartId, Guid.Empty);
            }
        }

        private bool StartTradeSystemCanExecute()
        {
            // Starting is blocked when there is no current trade processor user or when that user
            // is a dealer.
            if (ClientTradeProcessor == null || DomainEntity.AreEqual(ClientTradeProcessor.Current, null) || ClientTradeProcessor.Current.IsDealer)
                return false;

            // The active chart must hold at least one system.
            if (ChartsManager == null
                || ChartsManager.ActiveChart == null
                || ChartsManager.ActiveChart.TradeSystems.Count == 0)
                return false;

            // If a system is selected, it must be the chart's first one. Example: selected A while
            // the chart's first system is B gives false.
            if (ProgramManagementContext != null
                && ProgramManagementContext.SelectedInfo != null)
                if (ProgramManagementContext.SelectedInfo.Id !=
                    (ChartsManager.ActiveChart.TradeSystems.FirstOrDefault()).Id)
                    return false;

            // A last system flagged IsInfo cannot be started.
            return !ChartsManager.ActiveChart.TradeSystems.LastOrDefault().IsInfo;
        }

        private void StartTradeSystemExecute()
        {
            // The cast requires a TradeSystemExVm; an empty chart yields null and ends the call.
            var session = (TradeSystemExVm)ChartsManager.ActiveChart.TradeSystems.LastOrDefault();
            if (session == null)
                return;

            // The stop-loss warning runs only when the system is not yet active.
            if (!session.IsActive)
                IpaStoplossWarning(session.Id);

            // Without a TradeSystemModel, built-in Futures indicators are removed from the chart
            // model. ToArray takes a snapshot before removal.
            if (session.TradeSystemModel == null)
            {
                var indicators = ChartsManager.ActiveChart.Indicators
                        .Where(t => t.ProgramType == GarsaVik.Model.Client.Development.Compilation.Source.ProgramType.Futures && t.IsBuiltIn).ToArray();

                foreach (var val in indicators)
                {
                    ChartsManager.ActiveChart.ChartModel.RemoveIndicator(val.IndicatorModel);
                }
            }

            if (session.AtsStateIndicator == null)
            {
                // The state indicator comes from the chart view whose id matches the active chart.
                var atsInfoVm = Charts.FirstOrDefault(x => x.ViewModel.ChartId == ChartsManager.ActiveChart.ChartId);
                if (atsInfoVm != null) session.GetAtsStateindicator(atsInfoVm);
            }

            // An unapplied selection is dropped by reapplying the applied set before the toggle.
            if (session.SelectedParameterSet.Id != session.AppliedParameterSet.Id)
                session.ApplyParameterSet(session.AppliedParameterSet);

            // Status is read after the pause/resume toggle and the chart update.
            session.PauseResumeCommand.SplitAddin();
            ProgramManagementContext.UpdateChart();
            var isRunning = session.Environment.ExecutionController.Status == GarsaVik.Model.Client.Development.ProgramManagement.ExecutionStatus.Pause;
            // A Pause status maps to the Success icon and a disabled tab close button. Any other
            // status gives the Browse icon and allows closing.
            session.AtsStateIndicator.IconType =
                isRunning ? GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView.BaseTreeViewItem.IconType.Success
                : GarsaVik.Client.LayoutControls.Controls.ExtendedTreeView.BaseTreeViewItem.IconType.Browse;

            ProgramManagementContext.ManagementTabControl.SelectedTabItem.VisualHeader.PartCloseButton.IsEnabled = !isRunning; // пока торг, нельзя закрыть
        }

        private bool RemoveFromExecutionCanExecute()
        {
            // Always enabled; the handler decides per chart what to remove.
            return true;
        }

        /// <summary>
        /// Действия, при выполенении команды снятия системы с графика
        /// </summary>
        private void RemoveFromExecutionExecute()
        {
            foreach (var chart in Charts)
            {
                //удаляем убитые системы (точнее копию) и оставляем в коллекции работающих
                TradeSystemVm firstTradeSystem = chart.ViewModel.TradeSystems.FirstOrDefault();
                // A chart whose first system is not in the working list has that system disposed
                // and the chart cleared. Charts whose first system is in work are kept as they
                // are.
                if (!ProgramManagementContext.TradeSystemsInWork.Contains(firstTradeSystem))
                {
                    var firstSys = chart.ViewModel.TradeSystems.FirstOrDefault();
                    if (firstSys != null) firstSys.Dispose(); //dispose актуален, т.к. удаляем ВСЕ (OnChartDataChanged)
                    chart.ViewModel.TradeSystems.Clear();
                }
            }
        }

        void IpaStoplossWarning(Guid tsId)
        {
            // Nothing is shown or logged unless the processor's QuoteEditor flag is set.
            if (ClientTradeProcessor == null || !ClientTradeProcessor.QuoteEditor)
                return;

            _settingRepository = _settingRepository ?? RepositoryFactory.ShowResource<IUserSettingsRepository, UserSettingsEntity>();

            var message = ResourcesLocalization.Resources.TradeSystemManagement_IpaStoploss_Warning;
            // The error message is shown only when ListComponent returns false for this id, and
            // DeployClient is then called with the same id.
            if (!_settingRepository.ListComponent(tsId))
            {
                SolutionOptionsClientScope.ClearSymbol(message, GarsaVik.Model.Client.Login.Enums.MessageType.Error, false).OpenQueue();
                _settingRepository.DeployClient(tsId);
            }

            // The event is logged every time the QuoteEditor check passes, whether or not the
            // message was shown.
            SystemLog.WriteEvent(GarsaVik.Model.Client.Log.LogEvent.TradePermitted, new object[] { message });
        }

        /// <summary>
        /// Создает торговую систему на основе id и помещает на график
        /// </summary>
        /// <param name="id">id торговой системы</param>
        /// <param name="chartId">id графика</param>
        /// <param name="appliedSetId">id параметров, которые нужно назначить на ts</param>
        public void CreateAndAdd(Guid id, Guid chartId, Guid appliedSetId)
        {
            // Returns silently when the chart id is not in Charts or the system id is unknown to
            // the manager.
            var chart = Charts.FirstOrDefault(x => x.ViewModel.ChartId == chartId);
            if (chart == null)
                return;
            
            var infoVm = ProgramManagementContext.ProgramsVmManager.GetTradeSystem(id);
            if (infoVm == null)
                return;

            var etalonModel = chart.ViewModel.ChartModel;
            var instrumentId = chart.ViewModel.InstrumentId;
            var period = chart.ViewModel.Period;
            // The new view model takes the chart's model, instrument and period.
            var tradeSystem = new TradeSystemExVm(infoVm, instrumentId, period, etalonModel);
            MefHost.ShowResource(tradeSystem); //трансляция инжекций в Property-ы ViewModel

            //применяем последние сохраненные настройки
            foreach (var ps in tradeSystem.ParameterSets)
            {
                // If no set matches, none is applied here; unlike rebuild, this method has no
                // title or default fallback.
                if (ps.Id == appliedSetId)
                {
                    tradeSystem.ApplyParameterSet(ps);
                    break;
                }
            }

            // Systems already on the chart leave the working list and are disposed once they have left the chart.
            var oldTradeSystems = chart.ViewModel.TradeSystems.ToArray();
            foreach (var ts in oldTradeSystems) // удаляем старые торговые системы с графика
            {
                // The cast requires every entry on the chart to be a TradeSystemExVm.
                ProgramManagementContext.TradeSystemsInWork.Remove((TradeSystemExVm)ts);
            }

            chart.ViewModel.TradeSystems.Clear();
            foreach (var ts in oldTradeSystems)
            {
                ts.Dispose();
            }

            // The indicator is attached before the system appears on the chart and in the working
            // list.
            tradeSystem.GetAtsStateindicator(chart); // отображаем иконку торговли
            chart.ViewModel.TradeSystems.Add(tradeSystem); // отображаем торговую систему на данном графике
            ProgramManagementContext.TradeSystemsInWork.Add(tradeSystem); // запоминаем торговую систему

            // Runs after the working list is updated, so the chart refresh sees the new system.
            ProgramManagementContext.UpdateChart();
        }
	}
}
