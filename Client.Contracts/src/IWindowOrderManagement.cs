/*
 * Contract that opens new-order, pending-order and position windows, reports through
 * property-change notifications whether trade commands can run, and must be disposed.
 */
using System;
using System.ComponentModel;
using Model.Client;

namespace Client.Contracts {
    public interface IWindowOrderManagement : INotifyPropertyChanged, IDisposable {
        void OpenNewOrderWindow(object value);
        void OpenPendingOrderWindow(ClientPosition functionType);
        void OpenPositionWindow(Guid index);
        bool CanExecuteTradeCommand {
            get;
        }
    }
}
