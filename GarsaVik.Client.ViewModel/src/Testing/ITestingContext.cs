/*
 * Describes the state a strategy-testing workspace binds to. This covers the selected program info
 * and program and the commands to add, remove and send programs to management. Other commands
 * start, pause and stop tests, manage the session, and save or refresh reports. Several settings
 * come in pairs: a settable value and a read-only Raw counterpart, for the instrument, modeling
 * type, period, both dates, trade filter and balance. It also carries run flags, the chart and
 * program managers, environments, tabs, results, tab actions, a log, an event manager and the user
 * settings repository.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Client.Contracts;
using GarsaVik.Client.LayoutControls.Controls.ExTabControl;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Common;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Client.ViewModel.ResourcesLocalization;

namespace GarsaVik.Client.ViewModel.Testing
{
    public interface ITestingContext : INotifyPropertyChanged, INotifyPropertyChanging
    {
		IProgramInfoVm SelectedInfo { get; set; }
        /// <summary>
        /// A separate PropertyChangingEventHandler event, apart from the PropertyChanging event
        /// inherited from INotifyPropertyChanging.
        /// </summary>
        event PropertyChangingEventHandler SelectedEnvProgramChanging;

		IProgramInfoVm SelectedProgram { get; set; }

        ICommand AddProgramCommand { get; set; }
        ICommand RemoveProgramCommand { get; set; }
        ICommand SendToManagementCommand { get; set; }

        ICommand StartPauseTestingCommand { get; set; }
        ICommand StopTestingCommand { get; set; }
        
        ICommand AddToSessionCommand { get; set; }
        ICommand RemoveFromSessionCommand { get; set; }
        ICommand RecreateSessionCommand { get; set; }

        ICommand SaveTestingReportCommand { get; set; }
		ICommand RefreshTestingReportCommand { get; set; }

        Guid InstrumentId { get; set; }
        /// <summary>
        /// InstrumentId is settable, while the matching InstrumentVm is exposed read-only.
        /// </summary>
        InstrumentVm Instrument { get; }

        Guid RawInstrumentId { get; }

        GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration.ModelingType ModelingType { get; set; }

        GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration.ModelingType RawModelingType { get; }

        Period Period { get; set; }
        Period RawPeriod { get; }

        System.DateTime DateFrom { get; set; }
        System.DateTime RawDateFrom { get; }
        System.DateTime DateTo { get; set; }
        System.DateTime RawDateTo { get; }

        PositionTradeFilter PositionTradeFilter { get; set; }
        PositionTradeFilter RawPositionTradeFilter { get; }

        /// <summary>
        /// Visual mode has two flags, one for its value and one for whether it is enabled, both
        /// settable.
        /// </summary>
        bool IsVisual { get; set; }
        bool IsVisualEnabled { get; set; }
        int Balance { get; set; }
        int RawBalance { get; }
        int TestingSpeed { get; set; }
        int Spread { get; set; }
        bool IsDynamicSpread { get; set; }
        bool IsRealSpread { get; set; }

        /// <summary>
        /// IsTesting and IsPaused are separate settable booleans; the interface itself does not tie
        /// one to the other.
        /// </summary>
        bool IsTesting { get; set; }
        bool IsPaused { get; set; }
        bool IsValidBalance { get; set; }

        bool CanAddChart { get; set; }
		bool IsConnected { get; }
        
        bool IsTestingTab {get;}
        /// <summary>
        /// The name of the strategy testing workspace, the one IsTestingTab stands for.
        /// </summary>
        string TestingViewName { get; }
        bool IsIpamm {get;}
		ITesterChartViewManager ChartViewManager { get; }
		IProgramsVmManager ProgramsVmManager { get; }

        /// <summary>
        /// The selected and actual environments are separate settable properties, and
        /// ExtractEnvironment returns a third TestingEnvironmentVm.
        /// </summary>
        TestingEnvironmentVm SelectedEnvironmentVm { get; set; }
        TestingEnvironmentVm ActualEnvironmentVm { get; set; }

        TestingEnvironmentVm ExtractEnvironment();

        ObservableCollection<ExTabItem> TabControlItems { get; set; }
        ObservableCollection<TestingResault> TestingResaults { get; set; }
        TestingResault SelectedTestingResault { get; set; }

        /// <summary>
        /// A mutable list of parameterless actions, exposed without a setter.
        /// </summary>
        List<System.Action> TestingTabActions { get; }

        /// <summary>
        /// Each entry is a tuple of a Guid, two DateTime values and an untyped object.
        /// </summary>
        List<System.Tuple<System.Guid, System.DateTime, System.DateTime, object>> IpaHistoryStoplossList { get; }

        global::Model.Client.ISystemLog TestingSystemLog { get; set; }
        bool IsNeedToShowParamsDialog { get; set; }
        System.Guid DefaultTradeSystemId { get; set; }
        bool IsSelectedExplorerInChart { get; }

        global::Model.IEventManager TestingUiEventManager { get; set; }
        global::Model.Client.IUserSettingsRepository UserSettingRepository { get; set; }
    }
}
