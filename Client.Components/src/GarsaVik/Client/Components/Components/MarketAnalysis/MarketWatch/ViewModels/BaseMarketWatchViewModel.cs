using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Threading;
using Client.Components;
using Client.Contracts;
using Model;
using Model.Client;
using Common.UI;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Market;

namespace GarsaVik.Client.Components.Components.MarketAnalysis.MarketWatch.ViewModels
{
    internal abstract class BaseMarketWatchViewModel : ExViewModelBase, IDockPositionAware
    {
        #region Private fields.

        private readonly ConditionAttributeFunctionType _repositoryFactory;

        private bool _isLight;
        private bool _lightOnFocusedRow;

        private ViewDockPosition _dockPosition;

        private DispatcherTimer _highlightTimer;
        private ICommand _moveUpCommand;
        private ICommand _moveDownCommand;

        private InstrumentVm _selectedInstrument;

        private double _scrollVerticalOffset;
        #endregion

        #region Protected constructor(s).

        protected BaseMarketWatchViewModel(IEventManager domainEventManager, IInstrumentsVm instrumentsVm, ConditionAttributeFunctionType repositoryFactory)
            : base(domainEventManager)
        {
            InstrumentsVm = instrumentsVm;
            _repositoryFactory = repositoryFactory;
        }

        #endregion

        #region Protected Properties.

        protected IInstrumentsVm InstrumentsVm { get; set; }

        #endregion

        #region Public Properties.

        public DateTime LastUpdateTick
        {
            get
            {
                return InstrumentsVm.LastUpdateTick;
            }
        }

        public ReadOnlyObservableCollection<InstrumentVm> Instruments
        {
            get
            {
                return InstrumentsVm.Instruments;
            }
        }

        public bool LightOnFocusedRow
        {
            get
            {
                return _lightOnFocusedRow;
            }
            set
            {
                if (value == _lightOnFocusedRow)
                {
                    return;
                }
                _lightOnFocusedRow = value;
                OnPropertyChanged(AssistantManager.FreeDatabase(227));
            }
        }

        public bool IsLight
        {
            get
            {
                return _isLight;
            }
            set
            {
                _isLight = value;
                if (_isLight)
                {
                    InstrumentsVm.StartInstrumentUpdateTimer();
                }
                else
                {
                    InstrumentsVm.StopInstrumentUpdateTimer();
                }
                OnPropertyChanged(AssistantManager.FreeDatabase(62));
            }
        }

        public InstrumentVm SelectedInstrument
        {
            get
            {
                return _selectedInstrument;
            }
            set
            {
                if (value == _selectedInstrument)
                {
                    return;
                }
                _selectedInstrument = value;
                OnPropertyChanged(AssistantManager.FreeDatabase(262));
                OnSelectedInstrumentChanged();
            }
        }

        public ICommand MoveUpCommand
        {
            get
            {
                return _moveUpCommand ?? (_moveUpCommand = new DelegateCommand(MoveUp, CanMoveUp));
            }
        }

        public ICommand MoveDownCommand
        {
            get
            {
                return _moveDownCommand ?? (_moveDownCommand = new DelegateCommand(MoveDown, CanMoveDown));
            }
        }

        internal double ScrollVerticalOffset
        {
            get
            {
                return _scrollVerticalOffset;
            }
            set
            {
                if (TreeNodeEventArgs.FreeDatabase(_scrollVerticalOffset, value))
                {
                    return;
                }
                _scrollVerticalOffset = value;
                base.OnPropertyChanged(AssistantManager.FreeDatabase(77), true);
            }
        }

        #endregion

        #region Commands.

        private bool CanMoveUp()
        {
            if (SelectedInstrument != null)
            {
                if (FindPreviousInstrument(SelectedInstrument) != null)
                {
                    return true;
                }
            }
            return false;
        }

        private bool CanMoveDown()
        {
            if (SelectedInstrument != null)
            {
                if (FindNextInstrument(SelectedInstrument) != null)
                {
                    return true;
                }
            }
            return false;
        }

        private void MoveUp()
        {
            InstrumentVm selectedInstrument = SelectedInstrument;
            InstrumentVm instrument1 = FindPreviousInstrument(selectedInstrument);
            if (instrument1 != null)
            {
                int num = instrument1.OrderNumber;
                instrument1.OrderNumber = selectedInstrument.OrderNumber;
                selectedInstrument.OrderNumber = num;
                _repositoryFactory.ShowResource<XmlFileAttributeFunctionType, Instrument>().SplitWindow(new Instrument[] { selectedInstrument.Model, instrument1.Model });
            }
            SelectedInstrument = selectedInstrument;
            StartHighlightTimer();
        }

        private void MoveDown()
        {
            InstrumentVm selectedInstrument = SelectedInstrument;
            InstrumentVm instrument1 = FindNextInstrument(selectedInstrument);
            if (instrument1 != null)
            {
                int num = instrument1.OrderNumber;
                instrument1.OrderNumber = selectedInstrument.OrderNumber;
                selectedInstrument.OrderNumber = num;
                _repositoryFactory.ShowResource<XmlFileAttributeFunctionType, Instrument>().SplitWindow(new Instrument[] { selectedInstrument.Model, instrument1.Model });
            }
            SelectedInstrument = selectedInstrument;
            StartHighlightTimer();
        }

        private void StartHighlightTimer()
        {
            StopHighlightTimer();
            DispatcherTimer dispatcherTimer = PackageStream.FreeDatabase();
            EmulatorSerializer.FreeDatabase(dispatcherTimer, FileToken.FreeDatabase(1d));
            _highlightTimer = dispatcherTimer;
            RegistryProvider.FreeDatabase(_highlightTimer, OnHighlightTimerTick);
            LightOnFocusedRow = true;
            PcitureHelper.FreeDatabase(_highlightTimer);
        }

        private void StopHighlightTimer()
        {
            if (_highlightTimer != null)
            {
                if (VectorFactory.FreeDatabase(_highlightTimer))
                {
                    DirectoryScope.FreeDatabase(_highlightTimer);
                }
                OutlineSite.FreeDatabase(_highlightTimer, OnHighlightTimerTick);
                _highlightTimer = ConnectionStack.versionList;
            }
        }

        private void OnHighlightTimerTick(object sender, EventArgs e)
        {
            StopHighlightTimer();
            LightOnFocusedRow = false;
        }

        private InstrumentVm FindPreviousInstrument(InstrumentVm instrument)
        {
            InstrumentVm instrument1 = StoreManager.versionList;
            foreach (InstrumentVm current in InstrumentsVm.Instruments)
            {
                if (current.OrderNumber < instrument.OrderNumber)
                {
                    if (instrument1 == null)
                    {
                        instrument1 = current;
                    }
                    else if (instrument1.OrderNumber < current.OrderNumber)
                    {
                        instrument1 = current;
                    }
                }
            }
            return instrument1;
        }

        private InstrumentVm FindNextInstrument(InstrumentVm instrument)
        {
            InstrumentVm instrument1 = StoreManager.versionList;
            foreach (InstrumentVm current in InstrumentsVm.Instruments)
            {
                if (current.OrderNumber > instrument.OrderNumber)
                {
                    if (instrument1 == null)
                    {
                        instrument1 = current;
                    }
                    else if (instrument1.OrderNumber > current.OrderNumber)
                    {
                        instrument1 = current;
                    }
                }
            }
            return instrument1;
        }

        #endregion

        protected virtual void OnSelectedInstrumentChanged()
        {
            if (DomainEventManager != null && SelectedInstrument != null)
            {
                DomainEventManager.SearchStream<InstrumentActivateEvent>(new InstrumentActivateEvent(SelectedInstrument.Id));
            }
        }

        #region Dock position.

        /// <summary>
        /// Gets or sets the dock position of the view.
        /// </summary>
        public ViewDockPosition DockPosition
        {
            get
            {
                return _dockPosition;
            }
            set
            {
                if (_dockPosition == value)
                {
                    return;
                }
                _dockPosition = value;
                OnPropertyChanged(AssistantManager.FreeDatabase(299));
            }
        }
        #endregion
    }
}
