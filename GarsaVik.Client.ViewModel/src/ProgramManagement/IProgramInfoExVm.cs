/*
 * Extends IProgramInfoVm with an instrument id and a period, both settable.
 */
using System;
using System.ComponentModel;
using GarsaVik.Model.Client.MarketData;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    public interface IProgramInfoExVm : IProgramInfoVm, INotifyPropertyChanged, IDisposable
    {
		Guid InstrumentId { get; set; }

		Period Period { get; set; }
    }
}
