/*
 * Lists trade system info view models in an observable collection, finds one by id, and exposes
 * the ITradeSystemsManager model.
 */
using System;
using System.Collections.ObjectModel;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using GarsaVik.Model.Client.Development.TradeSystems;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    public interface ITradeSystemsVmManager
    {
        ObservableCollection<TradeSystemInfoVm> TradeSystems { get; }

        TradeSystemInfoVm GetTradeSystem(Guid id);

        ITradeSystemsManager Model { get; }
    }
}
