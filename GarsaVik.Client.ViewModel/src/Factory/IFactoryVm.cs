/*
 * Declares four factories that wrap model objects in view models. One builds signals and their
 * email, sound and SMS forms. Another builds closed positions and money-transfer log entries for
 * trade history. The other two build market instruments and active positions.
 */
using System;
using GarsaVik.Client.ViewModel.Signals;
using GarsaVik.Client.ViewModel.Trade;
using Model.Client;
using Model;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Model.Client.Servers;

namespace GarsaVik.Client.ViewModel.Factory
{
    public interface IFactorySignalVm
    {
        SignalVm CreateSignalVm(Signal model);
        SignalEmailVm CreateEmailVm(EmailSignal model);
        SignalSoundVm CreateSoundVm(SoundSignal model);
        SignalSmsVm CreateSmsVm(SmsSignal model);
    }

    public interface IFactoryHistoryTradeVm
    {
        /// <summary>
        /// isIpamm is passed with the instrument id and history record, and the result is typed as
        /// the base history view model.
        /// </summary>
        BaseResultHistoryWatchVm CreateClosedPositionViewModel(Guid instrumentIdt, HistoryPositionRecord position, bool isIpamm);
        MoneyTransferLogVm CreateClosedPositionViewModelFromTransactionLog(MoneyTransferLog moneyTransferLog);
    }

    public interface IFactoryMarketVm
    {
        InstrumentVm CreateInstrumentVm(Instrument instrument);
    }

    public interface IFactoryTradeVm
    {
        /// <summary>
        /// Besides the instrument id and position, the caller supplies an Action callback for the
        /// view model being created.
        /// </summary>
        ActivePositionViewModel CreateActivePositionViewModel(Guid instrumentId, ClientPosition position, Action updateAcion);
    }
}
