/*
 * Defines how history rows are built from position records and money transfer logs; the
 * implementation shown can return null from both.
 */
using GarsaVik.Client.ViewModel.Trade;
using Model.Client;
using Model.Programming;

namespace GarsaVik.Client.ViewModel.Factory
{
    public interface IFactoryHistoryTradeVm
    {
        BaseResultHistoryWatchVm CreateClosedPositionViewModel(System.Guid instrumentId, HistoryPositionRecord position, bool isIPamm);
        MoneyTransferLogVm CreateClosedPositionViewModelFromTransactionLog(MoneyTransferLog moneyTransferLog);
    }
}
