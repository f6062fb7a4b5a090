/*
 * Presents exactly one instrument, given at construction, through IInstrumentsVm in a read-only
 * collection that never changes. Timer calls do nothing and tick history is always empty.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GarsaVik.Client.ViewModel.Market;
using Model;

namespace GarsaVik.Client.ViewModel.Testing.Market
{
    public sealed class SingleInstrumentsVm : ViewModelBase, IInstrumentsVm
    {
        private readonly ReadOnlyObservableCollection<InstrumentVm> _instruments;

        public SingleInstrumentsVm(InstrumentVm instrumentVm)
        {
            var collection = new ObservableCollection<InstrumentVm> { instrumentVm };
            _instruments = new ReadOnlyObservableCollection<InstrumentVm>(collection);
        }

        public ReadOnlyObservableCollection<InstrumentVm> Instruments
        {
            get { return _instruments; }
        }

        public DateTime LastUpdateTick
        {
            get
            {
                // Index 0 always exists because the collection holds the constructor's single
                // instrument.
                return _instruments[0].Time;
            }
        }


        public InstrumentVm GetInstrumentVm(Guid id)
        {
            // Returns null for any other id.
            return _instruments.SingleOrDefault(i => i.Id == id);
        }

        public void StartInstrumentUpdateTimer()
        {
        }

        public void StopInstrumentUpdateTimer()
        {
        }

        public Tick[] GetTicksHistory(Guid instrumentId, int ticksLimit)
        {
            return new Tick[0];
        }
    }
}
