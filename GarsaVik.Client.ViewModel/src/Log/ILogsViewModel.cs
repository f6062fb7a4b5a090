/*
 * Exposes log entries as an observable collection and a layout held as a raw byte array, with
 * change notification and disposal.
 */
using System;
using System.ComponentModel;
using GarsaVik.Client.ViewModel.Common;

namespace GarsaVik.Client.ViewModel.Log
{
    public interface ILogsViewModel: INotifyPropertyChanged, IDisposable
    {
		ExObservableCollection<LogEntryViewModel> Logs { get; }
        byte[] Layout { get; set; }
    }
}
