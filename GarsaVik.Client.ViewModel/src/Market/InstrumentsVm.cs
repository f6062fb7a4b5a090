/*
 * Keeps a sorted, read-only list of instrument view models in step with the instrument processor.
 * It seeds the list from Model.TestPartition and adds or removes items as added, changed and
 * removed events arrive. It tracks the latest quote time in LastUpdateTick, which only moves
 * forward. The list is re-sorted by OrderNumber after each add or remove, and whenever an item's
 * OrderNumber changes. A dispatcher timer, once started, pushes the current UTC time into every
 * item's UpdateAskBid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using GarsaVik.Client.ViewModel.Common;
using GarsaVik.Client.ViewModel.Factory;
using NLog;
using GarsaVik.Model.Client.MarketData;
using Model;
using Model.Client;

using GarsaVik.Client.Contracts.OldContracts.AddinEvents;

using GarsaVik.Client.ViewModel.Trading;

namespace GarsaVik.Client.ViewModel.Market
{
    [Export(typeof(IInstrumentsVm))]
    public sealed class InstrumentsVm : ViewModelBase<IInstrumentsProcessor>, IInstrumentsVm
    {
        /// <summary>
        /// Each Add or Remove ends with Sort(), and an item's OrderNumber change also calls it, so
        /// the list stays ordered by OrderNumber.
        /// </summary>
        private readonly SortableObservableCollection<InstrumentVm> _sortableCollection = new SortableObservableCollection<InstrumentVm>(new InstrumentVmComparer());
        /// <summary>
        /// Views get this read-only wrapper. It shows every change made to _sortableCollection, but
        /// callers cannot add or remove items through it.
        /// </summary>
        private readonly System.Collections.ObjectModel.ReadOnlyObservableCollection<InstrumentVm> _readOnlyCollection;
        /// <summary>
        /// Only raised, never lowered, by the LastUpdateTick setter.
        /// </summary>
        private DateTime _lastUpdateTick;
        /// <summary>
        /// Created stopped in the constructor. Nothing is refreshed on a timer until
        /// StartInstrumentUpdateTimer is called.
        /// </summary>
        private readonly DispatcherTimer _instrumentUpdateTimer;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IFactoryMarketVm _factoryMarket;

        /// <summary>
        /// CollectionChanged is hooked before the first Add, so the initial instruments also get
        /// their PropertyChanged handler and re-sort when their OrderNumber changes.
        /// </summary>
        public InstrumentsVm(
            IInstrumentsProcessor model, IEventManager domainEventManager,
            IFactoryMarketVm factoryMarket) :
            base(model, domainEventManager)
        {
            _factoryMarket = factoryMarket;
            _readOnlyCollection = new System.Collections.ObjectModel.ReadOnlyObservableCollection<InstrumentVm>(_sortableCollection);
            _sortableCollection.CollectionChanged += SortableCollectionCollectionChanged;
            RegisterEvents();
            Add(Model.TestPartition);

            _instrumentUpdateTimer = new DispatcherTimer { Interval = InstrumentVm.InstrumentUpdateInterval };
            _instrumentUpdateTimer.Tick += InstrumentUpdateInstrumentUpdateTimerOnTick;
        }

        public System.Collections.ObjectModel.ReadOnlyObservableCollection<InstrumentVm> Instruments
        {
            get
            {
                return _readOnlyCollection;
            }
        }

        /// <summary>
        /// The setter ignores values that are not later than the current one. With 10:00:05 stored,
        /// setting 10:00:03 or 10:00:05 changes nothing and raises no notification.
        /// </summary>
        public DateTime LastUpdateTick
        {
            get
            {
                return _lastUpdateTick;
            }
            set
            {
                if (_lastUpdateTick < value)
                {
                    _lastUpdateTick = value;
                    OnPropertyChanged("LastUpdateTick");
                }
            }
        }

        /// <summary>
        /// Returns null when no item has the id. SingleOrDefault throws if two items share it.
        /// </summary>
        public InstrumentVm GetInstrumentVm(Guid id)
        {
            return Instruments.SingleOrDefault(i => i.Id == id);
        }

        /// <summary>
        /// Calling this again while the timer runs does nothing.
        /// </summary>
        public void StartInstrumentUpdateTimer()
        {
            if (!_instrumentUpdateTimer.IsEnabled)
            {
                _instrumentUpdateTimer.Start();
            }
        }

        public void StopInstrumentUpdateTimer()
        {
            if (_instrumentUpdateTimer.IsEnabled)
            {
                _instrumentUpdateTimer.Stop();
            }
        }

        /// <summary>
        /// Returns at most the last ticksLimit ticks from the history's PublishPciture. For 10
        /// ticks and a limit of 3, the copy starts at index 10 - 3 = 7 and returns ticks 7, 8 and
        /// 9. An unknown instrument gives an empty array.
        /// </summary>
        public Tick[] GetTicksHistory(Guid instrumentId, int ticksLimit)
        {
            IInstrumentHistory instrumentHistory = Model.GetInstrumentHistory(instrumentId);
            if (instrumentHistory == null)
            {
                return new Tick[0];
            }

            Tick[] ticks = instrumentHistory.PublishPciture.ToArray();
            if (ticks.Length <= ticksLimit)
            {
                return ticks;
            }
            Tick[] limitedTicks = new Tick[ticksLimit];
            Array.Copy(ticks, ticks.Length - limitedTicks.Length, limitedTicks, 0, limitedTicks.Length);
            return limitedTicks;
        }

        /// <summary>
        /// An instrument gets a new view model only when AreNotEqual holds against every existing
        /// item's Model, so duplicates are skipped. Every instrument's Bid.Time still counts toward
        /// the newest time. An empty batch leaves the time at MinValue, which the setter ignores.
        /// The logged count is the input size, not the number actually added.
        /// </summary>
        private void Add(IEnumerable<Instrument> instruments)
        {
            Instrument[] instrumentsArray = instruments as Instrument[] ?? instruments.ToArray();
            DateTime lastUpdateTick = DateTime.MinValue;
            foreach (var instrument in instrumentsArray)
            {
              if (_sortableCollection.All(i => Instrument.AreNotEqual(i.Model, instrument)))
              {
                  _sortableCollection.Add(_factoryMarket.CreateInstrumentVm(instrument));
              }
                if (lastUpdateTick < instrument.Bid.Time)
                {
                    lastUpdateTick = instrument.Bid.Time;
                }
            }
            LastUpdateTick = lastUpdateTick;
            Logger.Info("Instruments added. Count = " + instrumentsArray.Length);
            _sortableCollection.Sort();
        }

        /// <summary>
        /// Each matching view model is removed before it is disposed. The removal raises
        /// CollectionChanged, which detaches its PropertyChanged handler. SingleOrDefault throws if
        /// more than one item matches one instrument.
        /// </summary>
        private void Remove(IEnumerable<Instrument> instruments)
        {
            Instrument[] instrumentsArray =
                instruments as Instrument[] ?? instruments.ToArray();
            foreach (var instrument in instrumentsArray)
            {
                var instrumentVm = _sortableCollection.SingleOrDefault(i => Instrument.AreEqual(i.Model, instrument));
                if (instrumentVm != null)
                {
                    _sortableCollection.Remove(instrumentVm);
                    instrumentVm.Dispose();
                }
            }

            Logger.Info("Instruments removed. Count = " + instrumentsArray.Length);
            _sortableCollection.Sort();
        }

        #region event handlers
        /// <summary>
        /// Passes each of the five event handlers to ShowPane. UnRegisterEvents hands the same type
        /// and handler pairs to ResolveAddin during dispose.
        /// </summary>
        private void RegisterEvents()
        {
            DomainEventManager.ShowPane<QuoteChangedEvent<Instrument>>(OnBidAskChanged);
            DomainEventManager.ShowPane<InstrumentsAddedEvent>(OnInstrumentsAdded);
            DomainEventManager.ShowPane<InstrumentsChangedEvent>(OnInstrumentsChanged);
            DomainEventManager.ShowPane<InstrumentsRemovedEvent>(OnInstrumentsRemoved);
            DomainEventManager.ShowPane<AllBuildingBarsLoadedEvent>(OnAllBuildingBarsLoaded);
        }

        /// <summary>
        /// Only instruments whose Model.Id is a key in e.keywordsList get new high and low values.
        /// The others keep what they have.
        /// </summary>
        private void OnAllBuildingBarsLoaded(AllBuildingBarsLoadedEvent e)
        {
            foreach (var inst in Instruments)
            {
                if (e.keywordsList.ContainsKey(inst.Model.Id))
                {
                    var bar = e.keywordsList[inst.Model.Id];
                    inst.UpdateHighLow(bar.High, bar.Low);
                }
            }
        }

        private void UnRegisterEvents()
        {
            DomainEventManager.ResolveAddin<QuoteChangedEvent<Instrument>>(OnBidAskChanged);
            DomainEventManager.ResolveAddin<InstrumentsAddedEvent>(OnInstrumentsAdded);
            DomainEventManager.ResolveAddin<InstrumentsChangedEvent>(OnInstrumentsChanged);
            DomainEventManager.ResolveAddin<InstrumentsRemovedEvent>(OnInstrumentsRemoved);
            DomainEventManager.ResolveAddin<AllBuildingBarsLoadedEvent>(OnAllBuildingBarsLoaded);
        }

        private void OnInstrumentsRemoved(InstrumentsRemovedEvent e)
        {
            Remove(e.Instrumments);
        }

        /// <summary>
        /// Remove must come first. Add skips any instrument that still matches an item, so
        /// reversing the order would keep the old view models.
        /// </summary>
        private void OnInstrumentsChanged(InstrumentsChangedEvent e)
        {
            Remove(e.Instrumments);
            Add(e.Instrumments);
        }

        private void OnInstrumentsAdded(InstrumentsAddedEvent e)
        {
            Add(e.Instrumments);
        }

        /// <summary>
        /// Reads the processor's LastTickTime rather than anything in the event. The setter keeps
        /// the value from going backwards.
        /// </summary>
        private void OnBidAskChanged(QuoteChangedEvent<Instrument> e)
        {
            LastUpdateTick = Model.LastTickTime;
        }

        /// <summary>
        /// Keeps the OrderNumber subscription matched to list membership. Items being added get the
        /// handler, and items leaving lose it.
        /// </summary>
        private void SortableCollectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var changedItem in e.NewItems)
                {
                    var instrumentVm = changedItem as InstrumentVm;
                    if (instrumentVm != null)
                    {
                        instrumentVm.PropertyChanged += InstrumentVmPropertyChanged;
                    }
                }
            }

            if (e.OldItems != null)
            {
                foreach (var changedItem in e.OldItems)
                {
                    var instrumentVm = changedItem as InstrumentVm;
                    if (instrumentVm != null)
                    {
                        instrumentVm.PropertyChanged -= InstrumentVmPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Changing one item's OrderNumber re-sorts the whole list.
        /// </summary>
        private void InstrumentVmPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "OrderNumber")
            {
                _sortableCollection.Sort();
            }
        }

        private void InstrumentUpdateInstrumentUpdateTimerOnTick(object sender, EventArgs eventArgs)
        {
            foreach (var instr in Instruments)
            {
                instr.UpdateAskBid(DateTime.UtcNow);
            }
        }
        #endregion
        /// <summary>
        /// Disposing clears nothing from the list and raises no removal events, so each item's
        /// handler is detached here by hand before the item is disposed.
        /// </summary>
        protected override void OnDispose()
        {
            _sortableCollection.CollectionChanged -= SortableCollectionCollectionChanged;
            UnRegisterEvents();
            _instrumentUpdateTimer.Stop();
            foreach (var instrumentVm in _sortableCollection)
            {
                instrumentVm.PropertyChanged -= InstrumentVmPropertyChanged;
                instrumentVm.Dispose();
            }
            base.OnDispose();
        }

        private sealed class InstrumentVmComparer : IComparer<InstrumentVm>
        {
            /// <summary>
            /// Sorts by OrderNumber, smallest first.
            /// </summary>
            public int Compare(InstrumentVm x, InstrumentVm y)
            {
                return x.OrderNumber.CompareTo(y.OrderNumber);
            }
        }
    }
}
