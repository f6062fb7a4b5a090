/*
 * Edits the instrument and period of the program selected in the imported management context.
 * Choices are written into the program through IProgramInfoExVm, and the choices shown are re-read
 * when the selection changes or instruments arrive. It also sets the two parameter-enabled flags
 * from whether a program is selected and, for a trade system, whether it is active or suspended.
 * The imported context and chart view manager must be set before the members that read
 * _managementContext or _periods are used.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;

using Client.Contracts;

using GarsaVik.Client.Contracts.OldContracts.AddinEvents;
using Model.Client;
using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    public sealed class ManagementParametersViewModel : ParametersViewModelBase
    {
        private IProgramManagementContext _managementContext;
        private IReadOnlyList<PeriodVm> _periods;
        private InstrumentVm _instrument;
        private PeriodVm _period;

        /// <summary>
        /// Import setter. It attaches both change handlers and computes the enabled flags at once,
        /// so the flags are right before any selection change arrives.
        /// </summary>
        [Import]
        private IProgramManagementContext ProgramManagementContext
        {
            set
            {
                _managementContext = value;
                _managementContext.PropertyChanged += ManagementContextOnPropertyChanged;
                _managementContext.PropertyChanging += ManagementContextOnPropertyChanging;
                UpdateIsParametersEnabled();
            }
        }

        /// <summary>
        /// Builds the period list once, at import. Time frames with an empty name are dropped, the
        /// rest are parsed, and the list is sorted by Minutes. Three frames with one unnamed give
        /// two periods, shortest first.
        /// </summary>
        [Import]
        private IChartViewManager ChartViewManager
        {
            set
            {
                var periods = value.TimeFrames
                    .Where(tf => !string.IsNullOrEmpty(tf.Name))
                    .Select(tf => new PeriodVm(GarsaVik.Model.Client.MarketData.Period.Parse(tf.Name))).OrderBy(p => p.Minutes);
                _periods = new List<PeriodVm>(periods);
            }
        }

        [Import]
        public IInstrumentsVm Instruments { get; private set; }

        public override IProgramInfoVm SelectedProgram
        {
            get { return _managementContext.SelectedProgram; }
        }

        public override bool CanCreate
        {
            get { return false; }
        }

        public override bool CanDelete
        {
            get { return false; }
        }

        public override bool IsTestingMode
        {
            get { return false; }
        }

        public IReadOnlyList<PeriodVm> Periods
        {
            get { return _periods; }
        }

        /// <summary>
        /// Needs a selected program as well as a non-null value before it writes the period's Model
        /// into the program. The program must implement IProgramInfoExVm, or the cast throws. No
        /// PropertyChanged is raised here.
        /// </summary>
        public PeriodVm Period
        {
            get { return _period; }
            set
            {
                _period = value;
                if (_period != null && SelectedProgram != null)
                {
                    ((IProgramInfoExVm)(object)SelectedProgram).Period = _period.Model;
                }
            }
        }

        public InstrumentVm Instrument
        {
            get { return _instrument; }
            // Works like the Period setter, but stores the instrument's Id in the program.
            set
            {
                _instrument = value;
                if (_instrument != null && SelectedProgram != null)
                {
                    ((IProgramInfoExVm)(object)SelectedProgram).InstrumentId = _instrument.Id;
                }
            }
        }

        protected override void SubscribeToEvents()
        {
            DomainEventManager.ShowPane<InstrumentsAddedEvent>(OnInstrumentsAdded);
        }

        protected override void UnsubscribeFromEvents()
        {
            DomainEventManager.ResolveAddin<InstrumentsAddedEvent>(OnInstrumentsAdded);
        }

        /// <summary>
        /// New instruments may make the program's stored InstrumentId resolvable, so the displayed
        /// instrument and period are read again.
        /// </summary>
        private void OnInstrumentsAdded(InstrumentsAddedEvent instrumentsAddedEvent)
        {
            UpdateTimeframeData();
        }

        #region event handlers
        private void ManagementContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Together with the PropertyChanging handler below, which detaches from the outgoing
            // trade system, this keeps only the current trade system's IsActive changes hooked.
            if (e.PropertyName == "SelectedTradeSystem")
            {
                if (_managementContext.SelectedTradeSystem != null)
                {
                    _managementContext.SelectedTradeSystem.PropertyChanged += SelectedTradeSystemOnPropertyChanged;
                }
                UpdateIsParametersEnabled();
            }
            // SelectedProgram here passes through to the context, so its notification is raised
            // again after the instrument, period and flags are refreshed.
            if (e.PropertyName == "SelectedProgram")
            {
                UpdateTimeframeData();
                UpdateIsParametersEnabled();
                OnPropertyChanged("SelectedProgram");
            }
        }

        private void ManagementContextOnPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            if (e.PropertyName == "SelectedTradeSystem")
            {
                if (_managementContext.SelectedTradeSystem != null)
                {
                    _managementContext.SelectedTradeSystem.PropertyChanged -= SelectedTradeSystemOnPropertyChanged;
                }
            }

        }
      
        private void SelectedTradeSystemOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsActive")
            {
                UpdateIsParametersEnabled();
            }
        }
        #endregion
        /// <summary>
        /// Sets the backing fields rather than the setters, so reading the program's values does
        /// not write them back into it. An InstrumentId with no match gives a null Instrument.
        /// </summary>
        private void UpdateTimeframeData()
        {
            if (SelectedProgram is IProgramInfoExVm)
            {
                var vm = (IProgramInfoExVm)(object)SelectedProgram;
                _instrument = Instruments.GetInstrumentVm(vm.InstrumentId);
                _period = _periods.SingleOrDefault(p => p.Model == vm.Period);
                OnPropertyChanged("Instrument");
                OnPropertyChanged("Period");
            }
        }

        /// <summary>
        /// Worked cases. With no program, both flags are false. A program that is not a
        /// TradeSystemExVm, or an inactive trade system, sets both true. An active and suspended
        /// trade system allows parameters but not the set of parameters. An active trade system
        /// that is not suspended turns both off.
        /// </summary>
        private void UpdateIsParametersEnabled()
        {
            bool isSetParameterEnabled = SelectedProgram != null;
            bool isSuspended = false;
            var vmTradeSystem = SelectedProgram as TradeSystemExVm;
            if (vmTradeSystem != null)
            {
                isSetParameterEnabled = !vmTradeSystem.IsActive;
                isSuspended = vmTradeSystem.IsSuspended;
            }
            IsSetOfParametersEnabled = isSetParameterEnabled;
            IsParametersEnabled = isSetParameterEnabled ? true : isSuspended;
        }

        /// <summary>
        /// The periods were created by this view model, so it disposes them here.
        /// </summary>
        protected override void OnDispose()
        {
            foreach (var period in _periods)
            {
                period.Dispose();
            }

            _managementContext.PropertyChanged -= ManagementContextOnPropertyChanged;
            _managementContext.PropertyChanging -= ManagementContextOnPropertyChanging;
            base.OnDispose();
        }
    }
}
