/*
 * Provides read-only instrument view models, lookup by id, start and stop of an update timer with
 * its last tick time, and tick history limited by a count.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Model;

namespace GarsaVik.Client.ViewModel.Market
{
    public interface IInstrumentsVm : INotifyPropertyChanged
    {
        ReadOnlyObservableCollection<InstrumentVm> Instruments { get; }
        InstrumentVm GetInstrumentVm(Guid id);

        void StartInstrumentUpdateTimer();
        void StopInstrumentUpdateTimer();

        DateTime LastUpdateTick { get; }

        Tick[] GetTicksHistory(Guid instrumentId, int ticksLimit);
    }
}
