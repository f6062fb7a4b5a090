/*
 * Backs the optimization toolbar, mostly reading and writing state on the imported
 * IOptimizationContext rather than keeping its own. Its commands open dialogs that edit the
 * context's date range and spread settings, or show restrictions. The OptimizationContext setter
 * moves its PropertyChanged handler from the old context to the new one and resets the period to
 * H1. That handler re-raises notifications for the derived enabled-state properties. Several
 * members read OptimizationContext without a null check, so composition must set it before they
 * are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.UI;
using Model;
using Model.Client;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;

using Period = GarsaVik.Model.Client.MarketData.Period;

namespace GarsaVik.Client.ViewModel.Optimization
{
    public class OptimizationToolBarVm : ExViewModelBase
    {
        #region Constants

        /// <summary>
        /// Inclusive limits for InitialBalance: 100 and 1000000 pass, while 99 or 1000001 add a
        /// range error.
        /// </summary>
        public const int MinBalance = 100;
        public const int MaxBalance = 1000000;

        #endregion

        #region Fields

        private IOptimizationContext _optimizationContext;
        private ITestingContext _testingContext;
        private IInstrumentsVm _instrumentsVm;
        private bool _isDynamicSpread;

        private ICommand _spreadCommand;
        private ICommand _selectDateCommand;
        private ICommand _restrictionsCommand;
        private ICommand _filterResultsCommand;
        private ICommand _sendToTestingCommand;
        private bool _isCheckedEvolutionAlgorithm;
        private bool _isRestrictionsEnabled;

        /// <summary>
        /// Enum values sorted by numeric value, highest first, so the list order does not follow
        /// declaration order.
        /// </summary>
        private readonly IEnumerable<PositionTradeFilter> _positionTypes = Enum.GetValues(typeof(PositionTradeFilter)).Cast<PositionTradeFilter>().OrderByDescending(pt => (int)pt);

        #endregion

        #region Constructors

        public OptimizationToolBarVm(IEventManager domainEventManager, global::Client.ProgramSettings.IProgramSettings programSettings, IServerTime serverTime, IClientHistoryPositionProcessor clientHistoryPositionProcessor, IClientTradeProcessor clientTradeProcessor, ITestingContext testingContext) : base(domainEventManager) { }

        #endregion
        
        #region Properties

        /// <summary>
        /// Ends by setting SelectedTimeframe to "H1", which parses it into the new context's Period
        /// and raises a change notification. Each newly composed context therefore starts at H1,
        /// whatever Period it held.
        /// </summary>
        [System.ComponentModel.Composition.Import]
        public IOptimizationContext OptimizationContext
        {
            get { return _optimizationContext; }
            private set
            {
                if (_optimizationContext != null)
                {
                    _optimizationContext.PropertyChanged -= OptimizationContextOnPropertyChanged;
                }

                _optimizationContext = value;

                if (_optimizationContext != null)
                {
                    _optimizationContext.PropertyChanged += OptimizationContextOnPropertyChanged;
                }

                SelectedTimeframe = "H1";
            }
        }

        /// <summary>
        /// All ModelingType values in the order Enum.GetValues returns them, exposed unchanged by
        /// ModelingTypes.
        /// </summary>
        private readonly IEnumerable<ModelingType> _modelingTypes = Enum.GetValues(typeof(ModelingType)).Cast<ModelingType>();
        [System.ComponentModel.Composition.Import]
        public IInstrumentsVm InstrumentsVm
        {
            get { return _instrumentsVm; }
            set { _instrumentsVm = value; }
        }
        [System.ComponentModel.Composition.Import]
        public ITesterChartViewManager ChartViewManager { get; set; }
        [System.ComponentModel.Composition.Import]
        public ITestingContext TestingContext
        {
            get { return _testingContext; }
            private set { _testingContext = value; }
        }

        /// <summary>
        /// Each command is created on first read and cached, so every binding shares one instance.
        /// </summary>
        public ICommand SelectDateCommand
        {
            get { return _selectDateCommand ?? (_selectDateCommand = new DelegateCommand(SelectDateCommandExecute, null)); }
        }

        public ICommand SpreadCommand
        {
            get { return _spreadCommand ?? (_spreadCommand = new DelegateCommand(SpreadCommandExecute, null)); }
        }

        public ICommand RestrictionsCommand
        {
            get { return _restrictionsCommand ?? (_restrictionsCommand = new DelegateCommand(RestrictionsCommandExecute, RestrictionsCommandCanExecute)); }
        }

        public ICommand FilterResultsCommand
        {
            get { return _filterResultsCommand ?? (_filterResultsCommand = new DelegateCommand(() => { }, null)); }
        }

        /// <summary>
        /// Executable only when a result is selected and its ParameterSetState is not null; the
        /// cast to object makes that test a plain reference comparison.
        /// </summary>
        public ICommand SendToTestingCommand
        {
            get
            {
                return _sendToTestingCommand ?? (_sendToTestingCommand =
                    new DelegateCommand(() => OptimizationContext.SendToTesting(OptimizationContext.SelectedData),
                        () => OptimizationContext.SelectedData != null && (object)OptimizationContext.SelectedData.ParameterSetState != null));
            }
        }

        public IEnumerable<ModelingType> ModelingTypes
        {
            get { return _modelingTypes; }
        }

        /// <summary>
        /// Local flag only; it is not written to OptimizationContext, whose own IsDynamicSpread is
        /// edited by the spread dialog instead.
        /// </summary>
        public bool IsDynamicSpread
        {
            get { return _isDynamicSpread; }
            set
            {
                if (Equals(_isDynamicSpread, value))
                {
                    return;
                }
                _isDynamicSpread = value;
                OnPropertyChanged("IsDynamicSpread");
            }
        }

        public IEnumerable<PositionTradeFilter> PositionTypes
        {
            get
            {
                return _positionTypes;
            }
        }

        /// <summary>
        /// Returns early for an unchanged value, so errors are not re-evaluated. Example: entering
        /// 50 adds the minimum error and sets IsValidBalance false, yet 50 is still stored in the
        /// context, flagged invalid. Entering 500 afterwards clears the error and sets
        /// IsValidBalance true. The maximum check runs first.
        /// </summary>
        public int InitialBalance
        {
            get { return OptimizationContext.InitialBalance; }
            set
            {
                if (value == OptimizationContext.InitialBalance)
                {
                    return;
                }
                if (value > MaxBalance)
                {
                    ErrorsHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName("InitialBalance"), Resources.Validation_OutOfRange_Maximal, null);
                    OptimizationContext.IsValidBalance = false;
                }
                else if (value < MinBalance)
                {
                    ErrorsHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName("InitialBalance"), Resources.Validation_OutOfRange_Minimal, null);
                    OptimizationContext.IsValidBalance = false;
                }
                else
                {
                    ErrorsHelper.RemoveErrors(NotifyDataErrorInfoHelper.GetMethodName("InitialBalance"));
                    OptimizationContext.IsValidBalance = true;
                }
                OptimizationContext.InitialBalance = value;
                OnErrorsChanged("InitialBalance");
                OnPropertyChanged("InitialBalance");
            }
        }

        /// <summary>
        /// Round-trips through Period: the getter formats the context's Period and the setter
        /// parses the string, so a bound value must be text Period.Parse accepts.
        /// </summary>
        public string SelectedTimeframe
        {
            get { return OptimizationContext.Period.ToString(); }
            set
            {
                OptimizationContext.Period = Period.Parse(value);
                OnPropertyChanged("SelectedTimeframe");
            }
        }

        /// <summary>
        /// False while a run is in progress or no program is selected; its notification is raised
        /// from OptimizationContextOnPropertyChanged.
        /// </summary>
        public bool IsEvolutionAlgorithmEnabled
        {
            get
            {
                return OptimizationContext != null
                       && !OptimizationContext.IsOptimizationInProgress
                       && OptimizationContext.SelectedProgram != null;
            }
        }

        /// <summary>
        /// Holds no state of its own: it reads and writes the context's flag, returns false and
        /// ignores writes when no context is set, and raises no change notification.
        /// </summary>
        public bool IsCheckedEvolutionAlgorithm
        {
            get { return OptimizationContext != null && OptimizationContext.IsCheckedEvolutionAlgorithm; }
            set
            {
                if (OptimizationContext != null)
                {
                    OptimizationContext.IsCheckedEvolutionAlgorithm = value;
                }
            }
        }

        public bool IsRestrictionsEnabled
        {
            get
            {
                return OptimizationContext != null
                       && OptimizationContext.SelectedProgram != null;
            }
        }

        public bool IsOptimizationsButtonEnabled
        {
            get { return OptimizationContext != null && OptimizationContext.ProgramToOptimize != null; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Fills the dialog from the context's DateFrom and DateTo and copies both back only when
        /// OpenQueue returns true; any other result, including null, leaves the context unchanged.
        /// </summary>
        private void SelectDateCommandExecute()
        {
            var dateContext = SolutionOptionsClientScope.ReduceAssistant();
            ((ActivityResolverClientScope)dateContext).InsertDatabase = Resources.Dialogs_SelectOptimizationDateRange_Title;
            dateContext.BuildPartition = OptimizationContext.DateFrom;
            dateContext.InsertMenuItem = OptimizationContext.DateTo;
            if (((ActivityResolverClientScope)dateContext).OpenQueue() == true)
            {
                OptimizationContext.DateFrom = dateContext.BuildPartition;
                OptimizationContext.DateTo = dateContext.InsertMenuItem;
            }
        }

        /// <summary>
        /// Same pattern as the date dialog: Spread, IsDynamicSpread and IsRealSpread are copied
        /// back together, and only on a true result.
        /// </summary>
        private void SpreadCommandExecute()
        {
            var spreadContext = SolutionOptionsClientScope.AttachOutline();
            spreadContext.SaveQueue = OptimizationContext.Spread;
            spreadContext.ClearOutline = OptimizationContext.IsDynamicSpread;
            spreadContext.SplitTextFile = OptimizationContext.IsRealSpread;
            if (((ActivityResolverClientScope)spreadContext).OpenQueue() == true)
            {
                OptimizationContext.Spread = spreadContext.SaveQueue;
                OptimizationContext.IsDynamicSpread = spreadContext.ClearOutline;
                OptimizationContext.IsRealSpread = spreadContext.SplitTextFile;
            }
        }

        /// <summary>
        /// Always true, so the command itself never disables.
        /// </summary>
        private bool RestrictionsCommandCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Opens the restrictions dialog and ignores its result; nothing is copied back to the
        /// context.
        /// </summary>
        private void RestrictionsCommandExecute()
        {
            var restrictions = SolutionOptionsClientScope.DisposeProject();
            ((ActivityResolverClientScope)restrictions).OpenQueue();
        }

        /// <summary>
        /// Maps context changes to the derived properties: SelectedProgram or
        /// IsOptimizationInProgress refresh all three enabled flags, while ProgramToOptimize
        /// refreshes only IsOptimizationsButtonEnabled.
        /// </summary>
        private void OptimizationContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedProgram" || e.PropertyName == "IsOptimizationInProgress")
            {
                OnPropertyChanged("IsEvolutionAlgorithmEnabled");
                OnPropertyChanged("IsRestrictionsEnabled");
                OnPropertyChanged("IsOptimizationsButtonEnabled");
            }
            if (e.PropertyName == "ProgramToOptimize")
            {
                OnPropertyChanged("IsOptimizationsButtonEnabled");
            }
        }

        #endregion
    }
}
