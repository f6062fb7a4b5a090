/*
 * Describes the context a program-management workspace binds to: the selected trade system info,
 * trade system, program and chart, and the managers for programs and charts. Its settable commands
 * add or remove indicators and trade systems, put them into or out of execution, start, duplicate
 * or rebuild them, and close positions. It also holds the trade systems in work, the instruments
 * view model with the selected instrument, period and timeframe string, and the tab control for
 * the workspace.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using GarsaVik.Client.LayoutControls.Controls.ExTabControl;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    public interface IProgramManagementContext : INotifyPropertyChanged, INotifyPropertyChanging
    {
        TradeSystemInfoVm SelectedInfo { get; set; }
        TradeSystemExVm SelectedTradeSystem { get; set; }

        IProgramInfoVm SelectedProgram { get; }

        IChartView SelectedChart { get; set; }

        IProgramsVmManager ProgramsVmManager { get; }
        IManagementChartViewManager ChartViewManager { get; }

        ICommand AddIndicatorCommand { get; set; }
        ICommand RemoveIndicatorCommand { get; set; }

        ICommand AddTradeSystemCommand { get; set; }
        ICommand RemoveTradeSystemCommand { get; set; }

        ICommand AddToExecutionCommand { get; set; }
        ICommand RemoveFromExecutionCommand { get; set; }

        ICommand StartTradeSystemCommand { get; set; }
        ICommand DuplicateTradeSystemCommand { get; set; }
        ICommand RebuildTradeSystemCommand { get; set; }

        ICommand ClosePositionsCommand { get; set; }
        ObservableCollection<TradeSystemExVm> TradeSystemsInWork { get; }

        /// <summary>
        /// Each entry pairs two Guids in a mutable list exposed without a setter.
        /// </summary>
        List<Tuple<Guid, Guid>> CustomIdicatorsIds { get; }

        ExTabControl ManagementTabControl { get; set; }

        IInstrumentsVm InstrumentsVm { get; set; }
        Guid SelectedInstrumentId {get; set;}
        Period SelectedPeriod { get; set; }
        /// <summary>
        /// The timeframe is kept as a string, separate from SelectedPeriod, and both are settable.
        /// </summary>
        string SelectedTimeframe { get; set; }

		bool IsAnyTradeSystemActive { get; set; }

        /// <summary>
        /// componentName is an out parameter, so it is assigned on every normal return whatever the
        /// bool result.
        /// </summary>
        bool IsCustomIndicatorLaunched(Guid indicatorId, out string componentName);

        void UpdateChart();

        bool IsATSManagement { get; }

        bool IsTestingTabs { get; }

        bool IsBinded { get; set; }
    }
}
