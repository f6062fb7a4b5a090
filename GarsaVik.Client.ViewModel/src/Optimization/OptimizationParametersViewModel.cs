/*
 * Backs the optimization parameters panel. The program and its parameter groups are read from the
 * imported optimization context, and the instrument and period chosen here are written back to
 * that program. MEF fills the imported properties, whose setters attach PropertyChanged handlers
 * to the management and optimization contexts and to the active trade system. Those handlers keep
 * SelectedProgram, the instrument and period, and IsParametersEnabled in step, and OnDispose
 * detaches them. The period list is built once from the chart's time frames.
 */
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Model.Client.MarketData;
using MarketPeriod = GarsaVik.Model.Client.MarketData.Period;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace GarsaVik.Client.ViewModel.Optimization
{
    /// <summary>
    /// Provides view model for optimization parameters control.
    /// </summary>
    public sealed class OptimizationParametersViewModel : ParametersViewModelBase
    {
        #region Fields
        private IProgramManagementContext _managementContext;
        private IOptimizationContext _optimizationContext;
        /// <summary>
        /// Set once by the ChartViewManager import, ordered by Minutes; UpdateTimeframeData looks
        /// up the program's period here and OnDispose disposes each entry.
        /// </summary>
        private IReadOnlyList<PeriodVm> _periods;
        private InstrumentVm _instrument;
        private PeriodVm _period;
        private OptimizationResultData _selectedItem;
        #endregion

        #region Constructors
        public OptimizationParametersViewModel()
        {
        }
        #endregion

        #region Properties

        #region Imports
        [Import]
        private IProgramManagementContext ProgramManagementContext
        {
            set
            {
                _managementContext = value;

                // Handlers attached here are removed again in OnDispose.
                _managementContext.PropertyChanged += ManagementContextOnPropertyChanged;
                _managementContext.PropertyChanging += ManagementContextOnPropertyChanging;

                UpdateIsParametersEnabled();
            }
        }

        [Import]
        private IOptimizationContext OptimizationContext
        {
            set
            {
                // Detaches from any previous context first, so replacing it leaves no handlers on
                // the old instance.
                if (_optimizationContext != null)
                {
                    _optimizationContext.PropertyChanged -= OptimizationContextOnPropertyChanged;
                    _optimizationContext.PropertyChanging -= OptimizationOnPropertyChanging;
                }

                _optimizationContext = value;

                _optimizationContext.PropertyChanged += OptimizationContextOnPropertyChanged;
                _optimizationContext.PropertyChanging += OptimizationOnPropertyChanging;

                UpdateIsParametersEnabled();
            }
        }

        /// <summary>
        /// Used by UpdateTimeframeData to turn the program's InstrumentId into an InstrumentVm.
        /// </summary>
        [Import]
        public IInstrumentsVm Instruments { get; private set; }

        [Import]
        private IChartViewManager ChartViewManager
        {
            set
            {
                // Only named time frames are parsed; sorting by Minutes puts the shortest period
                // first.
                var periodsView = value.TimeFrames.Where(tf => !string.IsNullOrEmpty(tf.Name))
                    .Select(tf => new PeriodVm(MarketPeriod.Parse(tf.Name))).OrderBy(p => p.Minutes);
                _periods = new List<PeriodVm>(periodsView);
            }
        }
        #endregion

        public override IProgramInfoVm SelectedProgram
        {
            get
            {
                // Comes from the optimization context, not the management context, and stays null
                // until that import is set.
                return _optimizationContext == null ? null : _optimizationContext.SelectedProgram;
            }
        }

        public ParametersVmGroups ParametersGroups
        {
            get
            {
                return _optimizationContext == null ? null : _optimizationContext.ParametersGroups;
            }
        }

        /// <summary>
        /// Gets whether new parameters set can be created.
        /// </summary> 
        public override bool CanCreate
        {
            get { return false; }
        }

        /// <summary>
        /// Gets whether parameters set can be deleted.
        /// </summary> 
        public override bool CanDelete
        {
            get { return false; }
        }

        /// <summary>
        /// Gets whether assurance check can be used with parameters.
        /// </summary> 
        public override bool IsTestingMode
        {
            get { return false; }
        }

        public IReadOnlyList<PeriodVm> Periods
        {
            get { return _periods; }
        }

        public PeriodVm Period
        {
            get { return _period; }
            set
            {
                _period = value;
                // Writes back only when both a period and a program are present; the program must
                // implement IProgramInfoExVm because the cast is direct. No PropertyChanged is
                // raised here.
                if (_period != null && SelectedProgram != null)
                    ((IProgramInfoExVm)SelectedProgram).Period = _period.Model;
            }
        }

        public InstrumentVm Instrument
        {
            get { return _instrument; }
            set
            {
                _instrument = value;
                // Same write-back rule as Period, copying the instrument's Id into the program.
                if (_instrument != null && SelectedProgram != null)
                    ((IProgramInfoExVm)SelectedProgram).InstrumentId = _instrument.Id;
            }
        }


        #endregion

        #region Methods

        protected override void SubscribeToEvents()
        {
            // Registers OnInstrumentsAdded for InstrumentsAddedEvent; UnsubscribeFromEvents passes
            // the same handler to ResolveAddin.
            DomainEventManager.ShowPane<InstrumentsAddedEvent>(OnInstrumentsAdded);
        }

        protected override void UnsubscribeFromEvents()
        {
            DomainEventManager.ResolveAddin<InstrumentsAddedEvent>(OnInstrumentsAdded);
        }

        private void OnInstrumentsAdded(InstrumentsAddedEvent instrumentsAddedEvent)
        {
            // Re-resolves the instrument and period from the selected program whenever instruments
            // are added.
            UpdateTimeframeData();
        }

        private void OptimizationContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each of these three can change which program is shown or whether it may be edited,
            // so both the program notice and the enabled flag are refreshed.
            if (e.PropertyName == "SelectedProgram"
                || e.PropertyName == "ProgramToOptimize"
                || e.PropertyName == "IsOptimizationInProgress")
            {
                OnPropertyChanged("SelectedProgram");
                UpdateIsParametersEnabled();
            }
            else if (e.PropertyName == "ParametersGroups")
                OnPropertyChanged("ParametersGroups");
        }

        private void OptimizationOnPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
        }

        private void ManagementContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTradeSystem")
            {
                // Observes the new trade system; ManagementContextOnPropertyChanging detaches from
                // the old one before it is replaced, so only the current system raises IsActive
                // updates here.
                if (_managementContext.SelectedTradeSystem != null)
                    _managementContext.SelectedTradeSystem.PropertyChanged += SelectedTradeSystemOnPropertyChanged;

                UpdateIsParametersEnabled();
            }
            if (e.PropertyName == "SelectedProgram")
            {
                // Instrument and period are refreshed before SelectedProgram is announced, so
                // bindings read values that already match the new program.
                UpdateTimeframeData();
                UpdateIsParametersEnabled();
                OnPropertyChanged("SelectedProgram");
            }
        }

        private void ManagementContextOnPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            if (e.PropertyName == "SelectedTradeSystem" &&
                _managementContext.SelectedTradeSystem != null)
                _managementContext.SelectedTradeSystem.PropertyChanged -= SelectedTradeSystemOnPropertyChanged;
        }

        private void SelectedTradeSystemOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsActive")
                UpdateIsParametersEnabled();
        }

        private void UpdateTimeframeData()
        {
            // Writes to the fields instead of the setters so the values just read from the program
            // aren't written straight back to it, then raises the notices by hand.
            if (SelectedProgram is IProgramInfoExVm)
            {
                var vm = (IProgramInfoExVm)SelectedProgram;

                _instrument = Instruments.GetInstrumentVm(vm.InstrumentId);
                // SingleOrDefault gives null when no period matches and throws if more than one
                // has the same Model.
                _period = _periods.SingleOrDefault(p => p.Model == vm.Period);

                OnPropertyChanged("Instrument");
                OnPropertyChanged("Period");
            }
        }

        private void UpdateIsParametersEnabled()
        {
            // Later assignments override earlier ones. Once an optimization context exists, only
            // IsOptimizationInProgress decides; e.g. with no program and no optimization running,
            // the flag still ends up true. The trade system's IsActive matters only without a
            // context.
            IsParametersEnabled = SelectedProgram != null;

            var tradeSystemVm = SelectedProgram as TradeSystemExVm;
            if (tradeSystemVm != null)
                IsParametersEnabled = !tradeSystemVm.IsActive;

            if (_optimizationContext != null)
                IsParametersEnabled = !_optimizationContext.IsOptimizationInProgress;
        }

        protected override void OnDispose()
        {
            // Assumes every import has been set: _periods and both contexts are used without null
            // checks.
            foreach (var p in _periods)
                p.Dispose();

            _managementContext.PropertyChanged -= ManagementContextOnPropertyChanged;
            _managementContext.PropertyChanging -= ManagementContextOnPropertyChanging;
            _optimizationContext.PropertyChanged -= OptimizationContextOnPropertyChanged;
            _optimizationContext.PropertyChanging -= OptimizationOnPropertyChanging;

            base.OnDispose();
        }



        #endregion
    }
}
