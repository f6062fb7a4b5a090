/*
 * Presents the Strategy Tester toolbar state by reading and writing an imported ITestingContext,
 * checking balance input, and opening dialogs for dates and spread. Setting TestingContext
 * subscribes to its PropertyChanged, puts the timeframe at H1 and installs SendToManagementCommand
 * and a testing log on the context. Running that command collects the binaries of the selected
 * program or environment, then hands them in order to AddOrOverwriteBinary. AddOrOverwriteBinary
 * asks the user before adding or overwriting each binary in the management repository and refuses
 * binaries that are launched. Results are written through PublishLog, and for overwritten trade
 * systems RebuildParametrs copies parameter sets to every copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using DevExpress.Xpf.Editors.Helpers;
using GarsaVik.Client.LayoutControls.ComponentModel;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Development.Compilation.Source;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.MarketData;
using Common.UI;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Testing.ToolBar
{
    /// <summary>
    /// View model behind the testing toolbar; most of its properties pass through to
    /// TestingContext, so TestingContext must be set before any of them is read.
    /// </summary>
    public class TestingStrategyToolBarViewModel : ExViewModelBase
    {
        /// <summary>
        /// Minimum trade account balance when testing strategy at BackTesting > Strategy Tester screen
        /// </summary>
        public const int MinBalance = 100;

        /// <summary>
        /// Maximum tade account balance when testing strategy at BackTesting > Strategy Tester screen
        /// </summary>
        public const int MaxBalance = 1000000;

        /// <summary>
        /// Backing field for TestingContext; PublishLog reads it directly rather than through the
        /// property.
        /// </summary>
        private ITestingContext _testingContext;

        /// <summary>
        /// Positions filter values sorted by their integer value from largest to smallest, built
        /// once when the instance is created.
        /// </summary>
        private readonly IEnumerable<PositionTradeFilter> _positionTypes = from PositionTradeFilter pt in Enum.GetValues(typeof(PositionTradeFilter))
                                                                                let value = (int)pt orderby value descending select pt;

        /// <summary>
        /// All ModelingType values, in the ascending numeric order that Enum.GetValues returns.
        /// </summary>
        private readonly IEnumerable<ModelingType> _modelingTypes = Enum.GetValues(typeof(ModelingType)).Cast<ModelingType>();
        private ICommand _selectDateCommand;
        private ICommand _spreadCommand;
        /// <summary>
        /// Starts at 300, and 300 / MinBalance is 3, so the index falls in the band that
        /// MegaGroupSelectedIndex mirrors back into this property.
        /// </summary>
        private int _chartLineToolsSelectedIndex = 300;
        private int _megaGroupSelectedIndex = 100;

        public TestingStrategyToolBarViewModel(IEventManager domainEventManager) : base(domainEventManager) { }

        [Import]
        public ITestingContext TestingContext
        {
            get { return _testingContext; }
            // The handler is detached from the old context before the new one is stored, so a
            // replaced context no longer raises toolbar notifications. The H1 default and
            // InitCommands both write into the new context, so a null value would fail at
            // SelectedTimeframe.
            private set {
                if (_testingContext != null)
                    _testingContext.PropertyChanged -= TestingContextOnPropertyChanged;
                _testingContext = value;

                if (_testingContext != null)
                    _testingContext.PropertyChanged += TestingContextOnPropertyChanged;

                // Default timeframe
                SelectedTimeframe = "H1";

                InitCommands();
            }
        }

        private IInstrumentsVm _instrumentsVm;

        [Import]
        public IInstrumentsVm InstrumentsVm
        {
            get { return _instrumentsVm; }
            // SetDefaultInstrument reads TestingContext as well, so TestingContext must already be
            // set when this import is assigned.
            private set {
                _instrumentsVm = value;
                SetDefaultInstrument();
            }
        }

        [Import]
        private ITesterRepository TesterRepository { get; set; }

        [Import]
        private IProgramManagementContext ProgramManagementContext { get; set; }

        [Import]
        private IBinariesRepository ProgramManagementRepository { get; set; }

        [Import]
        public ITesterChartViewManager ChartViewManager { get; set; }

        [Import]
        public ISystemLog SystemLog { get; set; }

        #region Navigation buttons

        /// <summary>
        /// Kept in step with MegaGroupSelectedIndex: any accepted value here is copied there too.
        /// </summary>
        public int ChartLineToolsSelectedIndex
        {
            get { return _chartLineToolsSelectedIndex; }
            set
            {
                // The equality check ends the mutual updates between the two index properties. A
                // value of -1 is ignored, so the last valid index is kept.
                if (_chartLineToolsSelectedIndex == value) return;
                if (value == -1) return;
                _chartLineToolsSelectedIndex = value;
                OnPropertyChanged("ChartLineToolsSelectedIndex");
                MegaGroupSelectedIndex = _chartLineToolsSelectedIndex;
            }
        }

        /// <summary>
        /// Mirrors back into ChartLineToolsSelectedIndex only for values in the 300 band.
        /// </summary>
        public int MegaGroupSelectedIndex
        {
            get { return _megaGroupSelectedIndex; }
            set
            {
                if (_megaGroupSelectedIndex == value) return;
                if (value == -1) return;
                _megaGroupSelectedIndex = value;
                OnPropertyChanged("MegaGroupSelectedIndex");
                // Integer division by MinBalance (100) groups indexes by hundreds. For example,
                // 305 / 100 is 3, so 305 is also set on ChartLineToolsSelectedIndex, while 120 /
                // 100 is 1 and is not. The equality guards stop the two setters from calling each
                // other without end.
                if (_megaGroupSelectedIndex / MinBalance == 3)
                {
                    ChartLineToolsSelectedIndex = _megaGroupSelectedIndex;
                }
            }
        }
        #endregion

        #region Commands

        public ICommand SelectDateCommand
        {
            get
            {
                // Created lazily on first read and cached, so bindings always get the same command
                // instance; the null second argument leaves it with no can-execute check.
                return _selectDateCommand ?? (_selectDateCommand = new DelegateCommand(SelectDateCommandExecute, null));
            }
        }

        public ICommand SpreadCommand
        {
            get 
            {
                return _spreadCommand ??
                       (_spreadCommand = new DelegateCommand(SpreadCommandExecute, null));
            }
        }

        #endregion

        #region Properties

        public IEnumerable<ModelingType> ModelingTypes { get { return _modelingTypes; } }

        /// <summary>
        /// Stored only in TestingContext.Period, with no local field. Setting it parses the text
        /// through Period.Parse, and reading it gives back Period.ToString().
        /// </summary>
        public string SelectedTimeframe
        {
            get { return TestingContext.Period.ToString(); }
            set
            {
                TestingContext.Period = Period.Parse(value);
                OnPropertyChanged("SelectedTimeframe");
            }
        }

        public int InitialBalance
        {
            get { return TestingContext.Balance; }
            // Setting the same value again does nothing, so the validation errors are not raised
            // twice.
            set
            {
                if (value == TestingContext.Balance) return;

                // Limits are inclusive: 100 and 1000000 are valid, while 99 or 1000001 add an
                // out-of-range error and set IsValidBalance to false.
                if (value > MaxBalance)
                {
                    ErrorsHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName("InitialBalance"),
                           GarsaVik.Common.UI.ResourcesLocalization.Resources.Validation_OutOfRange_Maximal);

                    TestingContext.IsValidBalance = false;
                }
                else if (value < MinBalance)
                {
                    ErrorsHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName("InitialBalance"),
                           GarsaVik.Common.UI.ResourcesLocalization.Resources.Validation_OutOfRange_Minimal);

                    TestingContext.IsValidBalance = false;
                }
                else
                {
                    ErrorsHelper.RemoveErrors(NotifyDataErrorInfoHelper.GetMethodName("InitialBalance"));
                    
                    TestingContext.IsValidBalance = true;
                }

                // The balance is stored even when it is out of range. For example, 50 leaves
                // Balance at 50 with IsValidBalance false, so users of the context must check that
                // flag.
                TestingContext.Balance = value;
                OnErrorsChanged("InitialBalance");
                OnPropertyChanged("InitialBalance");
            }
        }

        public IEnumerable<PositionTradeFilter> PositionTypes { get { return _positionTypes; } }
        
        public ProgramType TestingType
        {
            get
            {
                // Falls back to ProgramType.Custom when there is no context or no selected program
                // yet; the value is re-notified when SelectedProgram or IsTesting changes.
                if(TestingContext != null && TestingContext.SelectedProgram != null)
                    return TestingContext.SelectedProgram.ProgramType;
                return ProgramType.Custom;
            }
        }
        #endregion

        private void SetDefaultInstrument()
        {
            // Keeps the current instrument when its id resolves through InstrumentsVm. Otherwise
            // it picks the first instrument whose symbol is EURUSD. When none matches,
            // InstrumentId becomes Guid.Empty, which fails this same check on the next call.
            if (TestingContext.InstrumentId == Guid.Empty || InstrumentsVm.GetInstrumentVm(TestingContext.InstrumentId) == null)
            {
                var defaultInstrument = InstrumentsVm.Instruments.FirstOrDefault(i => i.Symbol == "EURUSD");

                TestingContext.InstrumentId = defaultInstrument != null ? defaultInstrument.Id : Guid.Empty;
            }
        }

        /// <summary>
        /// Copies DateFrom and DateTo into the object from
        /// SolutionOptionsClientScope.PublishProject() and copies them back only when OpenQueue
        /// returns true, so cancelling leaves the context unchanged.
        /// </summary>
        void SelectDateCommandExecute()
        {
            var dateRangeDialog = SolutionOptionsClientScope.PublishProject();
            dateRangeDialog.BuildPartition = TestingContext.DateFrom;
            dateRangeDialog.InsertMenuItem = TestingContext.DateTo;
            var result = dateRangeDialog.OpenQueue();
            if (result != null && result.Value)
            {
                TestingContext.DateFrom = dateRangeDialog.BuildPartition;
                TestingContext.DateTo = dateRangeDialog.InsertMenuItem;
            }
        }

        void SpreadCommandExecute()
        {
            // Same pattern as the date dialog: the three spread settings are written back only
            // when OpenQueue returns true.
            var spreadDialog = SolutionOptionsClientScope.AttachOutline();
            spreadDialog.SaveQueue = TestingContext.Spread;
            spreadDialog.ClearOutline = TestingContext.IsDynamicSpread;
            spreadDialog.SplitTextFile = TestingContext.IsRealSpread;

            var result = spreadDialog.OpenQueue();
            if (result != null && result.Value)
            {
              TestingContext.Spread = spreadDialog.SaveQueue;
              TestingContext.IsDynamicSpread = spreadDialog.ClearOutline;
              TestingContext.IsRealSpread = spreadDialog.SplitTextFile;
            }
        }

        private void InitCommands()
        {
            TestingContext.SendToManagementCommand = new DelegateCommand(SendToManagementExecute, SendToManagementCanExecute);
            // Captures SynchronizationContext.Current of the thread that sets TestingContext and
            // passes it to the SystemLogService used by PublishLog when no environment is
            // selected.
            TestingContext.TestingSystemLog = new SystemLogService(TestingContext.TestingUiEventManager, SynchronizationContext.Current);
        }

        /// <summary>
        /// Collects binaries in a set order (trade systems first, then custom indicators) because
        /// AddOrOverwriteBinary handles them in array order and lists the names still to come from
        /// the end of the array.
        /// </summary>
        private void SendToManagementExecute()
        {
            var binaries = new List<ProgramBinary>();

            // Only raises the flag on the context; nothing in this method clears it.
            if (TestingContext.SelectedProgram != null && TestingContext.SelectedProgram.IsParametersChanged)
            {
                TestingContext.IsNeedToShowParamsDialog = true;
            }

            // all childs and parent programms
            if ((TestingContext.SelectedEnvironmentVm == null || TestingContext.SelectedEnvironmentVm.Infos.Count == 0) && TestingContext.SelectedProgram != null)
            {
                // With no environment, or an environment with no Infos, the selected program and
                // the binaries found for it are sent. If the environment exists but has empty
                // Infos, the block below runs as well, so the same program can be collected twice.
                binaries.AddRange(TesterRepository.FindProgramBinaries(TestingContext.SelectedProgram.Id));
            }
            
            if (TestingContext.SelectedEnvironmentVm != null)
            {
                // first programms after runned whole environment
                if (TestingContext.SelectedEnvironmentVm.Programs.Any(program => program.ProgramType == ProgramType.TradeSystem))
                {
                    // When the environment's Programs hold any trade system, only those are sent;
                    // otherwise trade systems are taken from Infos instead.
                    foreach (var program in TestingContext.SelectedEnvironmentVm.Programs.Where(program => program.ProgramType == ProgramType.TradeSystem))
                    {
                        binaries.AddRange(TesterRepository.FindProgramBinaries(program.Id));
                    }
                }
                else // then trade systems
                {
                    foreach (var program in TestingContext.SelectedEnvironmentVm.Infos.Where(program => program.ProgramType == ProgramType.TradeSystem))
                    {
                        binaries.AddRange(TesterRepository.FindProgramBinaries(program.Id));
                    }
                }

                // then indicators
                foreach (var program in TestingContext.SelectedEnvironmentVm.Programs.Where(program => program.ProgramType == ProgramType.Indicator && !program.IsBuiltIn))
                {
                    // Built-in indicators are never collected; only custom indicators from
                    // Programs follow the trade systems.
                    binaries.AddRange(TesterRepository.FindProgramBinaries(program.Id));
                }
            }

            // An empty list is passed through as well, and the loop then does nothing.
            AddOrOverwriteBinary(binaries.ToArray());
        }

        /// <summary>
        /// Disabled while a test is running.
        /// </summary>
        private bool SendToManagementCanExecute()
        {
            if (TestingContext.IsTesting)
                return false;

            // Without a usable environment, the command needs a selected program that is not a
            // built-in indicator.
            if (TestingContext.SelectedEnvironmentVm == null || TestingContext.SelectedEnvironmentVm.Infos.Count == 0)
            {
                return TestingContext.SelectedProgram != null && 
                    (TestingContext.SelectedProgram.ProgramType != ProgramType.Indicator || !TestingContext.SelectedProgram.IsBuiltIn) && !TestingContext.IsTesting;
            }

            // if even one child isn't built-in indicator then system is active
            if (TestingContext.SelectedEnvironmentVm.Programs.TrueForEach(i => i.ProgramType == ProgramType.Indicator && i.IsBuiltIn))
            {
                // Disabled when TrueForEach holds for the built-in indicator test over both
                // Programs and Infos.
                if (TestingContext.SelectedEnvironmentVm.Infos.TrueForEach(i => i.ProgramType == ProgramType.Indicator && i.IsBuiltIn))
                {
                    return false;
                }
            }
            // Infos is non-empty by this point, so this returns true.
            return (TestingContext.SelectedEnvironmentVm.Programs.Count > 0 || TestingContext.SelectedEnvironmentVm.Infos.Count > 0);
        }

        /// <summary>
        /// The method add or overwrite binary;
        /// He has three cases of operation: the adding, the confirming replacement, and the copying of indicator.
        /// Each action has a difference in the communication on the overwrite and in the indicator copy process. 
        /// </summary>
        /// <param name="binaries">Binary files to send.</param>
        private void AddOrOverwriteBinary(ProgramBinary[] binaries)
        {
            // Counts the binaries not yet refused as launched. It is decremented only on the
            // launched path, and it decides between the batch warning (more than one) and the
            // single warning.
            var coun = binaries.Length;
            foreach (var bin in binaries)
            {
                ProgramType type = bin.Type;
                var binId = bin.Id;

                LogEvent launchEvent, abortEvent, successEvent;
                string name, confirmationText, launchedWarning, packWarningOne, packWarningMany;
                // Picks the log events and resource texts for each binary type. Types other than
                // Indicator and TradeSystem are skipped without any log entry, and the casts below
                // rely on this switch.
                switch (type)
                {
                    case ProgramType.Indicator:
                        launchEvent = LogEvent.IndicatorSendLaunch;
                        abortEvent = LogEvent.IndicatorSendLaunchAbort;
                        successEvent = LogEvent.IndicatorSendLaunchSuccess;
                        name = ((IndicatorBinary)bin).IndicatorInfo.Name;
                        confirmationText = Resources.ReplaceBinariesManager_SendIndicatorToManagementConfirmation;
                        launchedWarning = Resources.ReplaceBinariesManager_Indicator_Launched_Warning;
                        packWarningOne = Resources.ReplaceBinariesManager_SendPack_Indicator_Launched_Warning_Part1;
                        packWarningMany = Resources.ReplaceBinariesManager_SendPack_Indicator_Launched_Warning_Part1;
                        break;
                    case ProgramType.TradeSystem:
                        launchEvent = LogEvent.TradeSystemSendLaunch;
                        abortEvent = LogEvent.TradeSystemSendLaunchAbort;
                        successEvent = LogEvent.TradeSystemSendLaunchSuccess;
                        name = ((TradeSystemBinary)bin).TradeSystemInfo.Name;
                        confirmationText = Resources.ReplaceBinariesManager_SendToManagementConfirmation;
                        launchedWarning = Resources.ReplaceBinariesManager_TradeSystem_Launched_Warning;
                        packWarningOne = Resources.ReplaceBinariesManager_SendPack_TradeSystem_Launched_One_Warning_Part1;
                        packWarningMany = Resources.ReplaceBinariesManager_SendPack_TradeSystem_Launched_Many_Warning_Part1;
                        break;
                    default:
                        continue;
                }

                // Every handled binary logs a launch event first, then exactly one success or
                // abort event on each path that ends in success or abort.
                PublishLog(launchEvent, name);

                // if program is not in management, then ask for sending
                if (DomainEntity.AreEqual(ProgramManagementRepository.FindBy(bin.Id), null))
                {
                    // The program has no entry in the management repository, so the user is asked
                    // to confirm adding it as new.
                    var overwriteMessage = SolutionOptionsClientScope.ClearSymbol(string.Format(confirmationText, name), MessageType.Warning, true);
                    overwriteMessage.InsertDatabase = Resources.ReplaceBinariesManager_SendToConfirmation_Header;
                    overwriteMessage.DetachActivity = true;

                    bool? result = overwriteMessage.OpenQueue();
                    // Anything but an explicit true, including a closed dialog, counts as
                    // declining.
                    if (result != true)
                    {
                        PublishLog(abortEvent, name);
                        continue;
                    }

                    // A clone is stored, so the repository entry is separate from the binary that
                    // was passed in.
                    var cl = (ProgramBinary)bin.Clone();
                    ProgramManagementRepository.Add(cl);
                    var isAdded = type == ProgramType.TradeSystem
                        ? ProgramManagementContext.AddTradeSystemCommand.SplitAddin(((TradeSystemBinary)bin).TradeSystemInfo)
                        : ProgramManagementContext.AddIndicatorCommand.SplitAddin(((IndicatorBinary)bin).IndicatorInfo);
                    // When SplitAddin returns false, no success is logged and control falls
                    // through to the launched and overwrite checks below.
                    if (isAdded)
                    {
                        PublishLog(successEvent, name, true);
                        continue;
                    }
                }

                // The out value of IsCustomIndicatorLaunched fills ExistIndicatorName for
                // indicators; it stays empty for trade systems.
                var ExistIndicatorName = "";
                bool isLaunched;
                if (type != ProgramType.TradeSystem)
                {
                    isLaunched = ProgramManagementContext.IsCustomIndicatorLaunched(binId, out ExistIndicatorName);
                }
                else
                {
                    // Filter only active trade systems which are the program itself or its copies
                    isLaunched = ProgramManagementContext.TradeSystemsInWork.Any(
                        x => x.IsActive && (x.TradeSystemModel.Info.ParentId == bin.Id || x.Id == bin.Id));
                }

                // A launched program is never overwritten: the user is only warned and the binary
                // is logged as aborted.
                if (isLaunched)
                {
                    var isSendingAborted = false;
                    // In a batch, the warning also lists the later binaries and offers to
                    // continue. Declining stops the whole loop, not just this binary.
                    if (coun > 1)
                    {
                        string mess;
                        if (type == ProgramType.TradeSystem)
                        {
                            var counOfTradesys = ProgramManagementContext.TradeSystemsInWork.Count(
                                x => x.IsActive && (x.TradeSystemModel.Info.ParentId == bin.Id || x.Id == bin.Id));
                            mess = counOfTradesys > 1 ? packWarningMany : packWarningOne;
                        }
                        else
                        {
                            mess = string.Format(Resources.ReplaceBinariesManager_SendPack_Indicator_Launched_Warning_Part1, name, ExistIndicatorName);
                        }

                        // Takes the last coun-1 names of the whole array. For example, with A, B,
                        // C and coun at 3, this gives "B, C". Because coun starts at the array
                        // length and is at least 2 here, Take never yields an empty sequence, so
                        // Aggregate has input.
                        var remainingNames = binaries.Select(s => s.Name).Reverse().Take(coun - 1).Reverse()
                                                     .Aggregate((x1, x2) => x1 + ", " + x2);
                        var partnames = string.Format(coun > 2 ? Resources.ReplaceBinariesManager_SendPack_ContinueSending_Many_Warning_Part2
                                                               : Resources.ReplaceBinariesManager_SendPack_ContinueSending_One_Warning_Part2,
                                                      remainingNames);
                        // Joins the launched warning and the continue-sending text with a blank
                        // line between them; the result is then formatted again with the program
                        // name.
                        var confirmMessage = string.Format("{0}{1}{1}{2}", mess, Environment.NewLine, partnames);

                        var continueSendingDialog = SolutionOptionsClientScope.ClearSymbol(string.Format(confirmMessage, name), MessageType.Question, true);
                        continueSendingDialog.ProcessTextFile = Resources.ReplaceBinariesManager_SendPack_Dialog_Continue_Button_Text;
                        continueSendingDialog.DetachActivity = true;
                        if (continueSendingDialog.OpenQueue() != true)
                        {
                            isSendingAborted = true;
                        }
                    }
                    else
                    {
                        // The single-binary case only shows the warning, and the dialog result is
                        // ignored.
                        var warningText = type == ProgramType.TradeSystem
                            ? string.Format(launchedWarning, name)
                            : string.Format(launchedWarning, name, ExistIndicatorName);
                        var messageDialog = SolutionOptionsClientScope.ClearSymbol(warningText, MessageType.Question, true);
                        messageDialog.OpenQueue();
                    }

                    // Logged for both single and batch cases before deciding whether to stop the
                    // loop.
                    PublishLog(abortEvent, name);
                    coun--;
                    if (isSendingAborted)
                    {
                        return;
                    }
                    continue;
                }

                // check the dialog window of overwite confirmation or copy confirmation
                if (type == ProgramType.Indicator)
                {
                    // Pairs the existing repository entry with the new binary for the overwrite
                    // dialog; a false result aborts this indicator only.
                    var dinaries = new[] {new Tuple<ProgramBinary, ProgramBinary>(
                                            ProgramManagementRepository.FindBy(bin.Id),
                                            bin)};
                    if (!ReplaceBinariesManager.OverwriteFilesMessage(dinaries, true))
                    {
                        PublishLog(abortEvent, name);
                        continue;
                    }

                    // After confirmation the clone replaces the stored indicator. When the add
                    // command succeeds and an environment is selected, its own log also records
                    // IndicatorTestingLaunch.
                    var cl = (ProgramBinary)bin.Clone();
                    ProgramManagementRepository.Add(cl);
                    if (ProgramManagementContext.AddIndicatorCommand.SplitAddin(((IndicatorBinary)bin).IndicatorInfo))
                    {
                        if (TestingContext.SelectedEnvironmentVm != null)
                        {
                            TestingContext.SelectedEnvironmentVm.ProgramEnvironment.SystemLog.WriteEvent(LogEvent.IndicatorTestingLaunch, ((IndicatorBinary)bin).IndicatorInfo.Name);
                        }
                        PublishLog(successEvent, name, true);
                    }
                    continue;
                }

                // For trade systems the prompt depends on how the parameter sets of running copies
                // differ from those in the binary being sent.
                if (type == ProgramType.TradeSystem)
                {
                    // copy parameters for trade systems
                    var tradeSystemsInWork = ProgramManagementContext.TradeSystemsInWork.Where(x => x.Model != null && x.Model.Model.ParentId == binId || x.Id == binId).ToList();
                    // Default parameter sets are left out on both sides, so only named user sets
                    // are compared.
                    var tsParams = tradeSystemsInWork.Select(ts => ts.AppliedParameterSet).Where(p => !p.IsDefault).ToList();
                    var tsModels = ((TradeSystemBinary)bin).TradeSystemInfo.ParameterSets.Where(p => !p.IsDefault).ToList();
                    var pstradeSystem = tsModels.Where(p => !p.IsDefault).Select(par => par.Name).ToList();
                    var changedParams = new List<string>();
                    var deleteParams = new List<string>();
                    var changedParamToCopy = new List<string>();
                    // For example, if the binary has set "A" with one id and a running copy
                    // applies "A" with another id plus a set "B", then "A" is reported as changed
                    // and "B" as deleted. Each name is listed once, using its display name with
                    // the creation date.
                    foreach (var param in tsParams)
                    {
                        var fullname =string.Format(Resources.TestingStrategyToolBarView_SentToATS_Dialog_ParamsFullName, param.Title, param.CreatedDate.ToShortDateString());
                        if (!pstradeSystem.Contains(param.Title) && !deleteParams.Contains(fullname))
                        {
                            deleteParams.Add(fullname);
                        }
                        foreach (var par in tsModels)
                        {
                            if (par.Name == param.Title && par.Id != param.Id && !changedParams.Contains(fullname))
                            {
                                changedParams.Add(fullname);
                                changedParamToCopy.Add(param.Title);
                            }
                        }
                    }
                    var isOverwrite = false;
                    var changedMessage = "";
                    var deleteMessage = "";
                    if (changedParams.Count > 0)
                    {
                        var copyPareamsNames = changedParamToCopy.Aggregate((x1, x2) => x1 + ", " + x2);
                        changedMessage = changedParams.Aggregate((x1, x2) => x1 + ", " + x2);
                        changedMessage = changedParams.Count == 1 ? string.Format(Resources.TestingStrategyToolBarView_SentToATS_Dialog_OneParameterChanged, changedMessage, copyPareamsNames)
                                                                 : string.Format(Resources.TestingStrategyToolBarView_SentToATS_Dialog_ManyParametershanged, changedMessage, copyPareamsNames);
                    }
                    if (deleteParams.Count>0)
                    {
                        deleteMessage = deleteParams.Aggregate((x1, x2) => x1 + ", " + x2);
                        deleteMessage = deleteParams.Count == 1 ? string.Format(Resources.TestingStrategyToolBarView_SentToATS_Dialog_OneParameterDeleted, deleteMessage)
                                                                 : string.Format(Resources.TestingStrategyToolBarView_SentToATS_Dialog_ManyParametersDeleted, deleteMessage);
                    }
                    // When there are only deletions, the delete text moves into the main message
                    // slot, so the dialog below is built from whichever message exists.
                    if (string.IsNullOrWhiteSpace(changedMessage))
                    {
                        changedMessage = deleteMessage;
                        deleteMessage = "";
                    }
                    if (!string.IsNullOrWhiteSpace(changedMessage))
                    {
                        var dialog = SolutionOptionsClientScope.ClearSymbol(changedMessage, MessageType.Question, true);
                        // ResolveDevice is filled only when both changed and deleted texts exist.
                        if (!string.IsNullOrWhiteSpace(deleteMessage))
                            dialog.ResolveDevice = deleteMessage;
                        dialog.DetachActivity = true;
                        dialog.ProcessTextFile = Resources.ReplaceBinariesManager_Overwrite_Button_Text;
                        var result = dialog.OpenQueue();
                        if (result != null && (bool) result)
                        {
                            isOverwrite = true;
                        }
                    }
                    else
                    {
                        // With no parameter differences, the standard overwrite confirmation is
                        // used instead.
                        var dinaries = new[] { new Tuple<ProgramBinary, ProgramBinary>(
                                      ProgramManagementRepository.FindBy(bin.Id),
                                      bin)};
                        isOverwrite = ReplaceBinariesManager.OverwriteFilesMessage(dinaries, true);
                    }

                    // On overwrite, the clone is stored and its parameter sets are pushed to every
                    // copy by RebuildParametrs.
                    if (isOverwrite)
                    {
                        var cl = (ProgramBinary)bin.Clone();
                        ProgramManagementRepository.Add(cl);
                        RebuildParametrs(cl);
                        PublishLog(successEvent, name, true);
                    }
                    else
                    {
                        PublishLog(abortEvent, name);
                    }
                }
            }
        }
        
        
        /// <summary>
        /// Writes to the selected environment's log when it has a ProgramEnvironment, or to the
        /// testing log when there is no environment. An environment without a ProgramEnvironment
        /// gets neither entry. With dublicateInRealLog set, the event is also written to SystemLog,
        /// which every success call in AddOrOverwriteBinary does.
        /// </summary>
        private void PublishLog(LogEvent logEventevent,string text,bool dublicateInRealLog=false)
        {
            if (_testingContext.SelectedEnvironmentVm != null && _testingContext.SelectedEnvironmentVm.ProgramEnvironment != null)
            {
                _testingContext.SelectedEnvironmentVm.ProgramEnvironment.SystemLog.WriteEvent(logEventevent, text);
            }
            else 
            if (_testingContext.SelectedEnvironmentVm == null)
            {
                TestingContext.TestingSystemLog.WriteEvent(logEventevent, text);
            }
            if (dublicateInRealLog)
            {
                SystemLog.WriteEvent(logEventevent, text);
            }
        }

        /// <summary>
        /// Replaces the non-default parameter sets of the program and all stored copies with those
        /// of the sent binary, then rebuilds the program and its running copies.
        /// </summary>
        private void RebuildParametrs(ProgramBinary  bin)
        {
            // The sets are reversed here before they are added to each copy below.
            var param = ((TradeSystemBinary)bin).TradeSystemInfo.ParameterSets.Where(p => !p.IsDefault).Reverse().ToList();
            // Short-circuiting && makes sure the cast to TradeSystemBinary only runs on entries
            // whose Type is TradeSystem.
            var tsps = ProgramManagementRepository.FindAll()
                .Where(t => t.Type == ProgramType.TradeSystem && (((TradeSystemBinary)t).TradeSystemInfo.ParentId == bin.Id || t.Id == bin.Id))
                .Cast<TradeSystemBinary>();
            foreach (var ts in tsps)
            {
                // The sets are copied into a list first, so removing them does not change the
                // sequence being looped over.
                var tsparam = ts.TradeSystemInfo.ParameterSets.Where(p => !p.IsDefault).ToList();
                foreach (var par in tsparam)
                {
                    ts.TradeSystemInfo.RemoveParameterSet(par);
                }
                foreach (var pr in param)
                {
                    ts.TradeSystemInfo.AddParameterSet(pr);
                }
                // Applies the first default set after the swap. FirstOrDefault passes null if a
                // copy has no default set.
                ts.TradeSystemInfo.ApplytSet( ts.TradeSystemInfo.ParameterSets.FirstOrDefault(p => p.IsDefault));
                ProgramManagementContext.AddTradeSystemCommand.SplitAddin(ts.TradeSystemInfo);
            }
            // Rebuilds the program itself, then each running trade system whose model parent is
            // the program.
            ProgramManagementContext.RebuildTradeSystemCommand.SplitAddin(bin.Id);
            var trad = ProgramManagementContext.TradeSystemsInWork.Where(t => t.Model != null && t.Model.Model.ParentId == bin.Id).Select(t=>t.Id).ToList();
            foreach (var guid in trad)
            {
                ProgramManagementContext.RebuildTradeSystemCommand.SplitAddin(guid);
            }

        }

        /// <summary>
        /// Passes context changes on as toolbar property notifications. A change of environment
        /// refreshes instruments, timeframe and balance; IsTesting or SelectedProgram refresh
        /// TestingType.
        /// </summary>
        private void TestingContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == NotifyHelper.Name<ITestingContext>(x => x.SelectedEnvironmentVm))
            {
                OnPropertyChanged("InstrumentsVm");
                OnPropertyChanged("SelectedTimeframe");
                OnPropertyChanged("InitialBalance");
            }
            if(e.PropertyName == "IsTesting")
                OnPropertyChanged("TestingType");

            if (e.PropertyName == "SelectedProgram")
                OnPropertyChanged("TestingType");
        }

        /// <summary>
        /// Passes OnInstrumentsAdded to ResolveAddin, mirroring the ShowPane call in
        /// SubscribeToEvents, so both must keep using the same handler.
        /// </summary>
        protected override void UnsubscribeFromEvents()
        {
            DomainEventManager.ResolveAddin<InstrumentsAddedEvent>(OnInstrumentsAdded);
            base.UnsubscribeFromEvents();
        }

        protected override void SubscribeToEvents()
        {
            DomainEventManager.ShowPane<InstrumentsAddedEvent>(OnInstrumentsAdded);
            base.SubscribeToEvents();
        }

        /// <summary>
        /// When instruments are added, the default instrument is checked again, so a missing or
        /// unknown InstrumentId can be filled in with EURUSD once it exists.
        /// </summary>
        private void OnInstrumentsAdded(InstrumentsAddedEvent instrumentsAddedEvent)
        {
            SetDefaultInstrument();
        }
    }
}
