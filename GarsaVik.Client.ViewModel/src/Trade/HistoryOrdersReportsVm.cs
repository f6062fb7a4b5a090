/*
 * Specializes the closed-order history for the reports view. A position must pass both the period
 * filter and the report's own check. Whether the history counts as fully displayed depends on the
 * report's date coverage. For IPamm accounts, each history update recomputes a four-week balance
 * and pushes it to both the account and the reports view model.
 */
using System.ComponentModel.Composition;
using System.Linq;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Client.ViewModel.Workspace;
using Model;
using Model.Client;
using GarsaVik.Model.Client.Trade.Events;
using GarsaVik.Model.Trade;

namespace GarsaVik.Client.ViewModel.Trade
{
    public sealed class HistoryOrdersReportsVm : HistoryOrdersViewModel
    {
        private readonly IReportsContext _reportsContext;

        public HistoryOrdersReportsVm(IClientTradeProcessor clientTradeProcessor, IFactoryHistoryTradeVm factoryHistoryTradeVm, IClientHistoryPositionProcessor clientHistoryPositionProcessor, IPositionPeriodFilterVm positionPeriodFilter, IEventManager domainEventManager, TradeVm tradeVm, IReportsContext reportsContext)
            : base(clientTradeProcessor, factoryHistoryTradeVm, clientHistoryPositionProcessor, positionPeriodFilter, domainEventManager, tradeVm)
        {
            _reportsContext = reportsContext;
        }

        protected override void ModifyHistoryWatchResult(HistoryWatchResultsChangedAction action)
        {
            // With no current account, neither the loading indicator nor the balance is updated,
            // because the base method is skipped too.
            if (!ClientTradeProcessor.HasCurrentAccount) return;
            // оповещение все вьюмодели о том, что закончена загрузка истории позиций

            base.ModifyHistoryWatchResult(action);
            var type = ClientTradeProcessor.Current as IpammAccount;
            // The balance step continues only when DomainEntity.AreNotEqual reports the cast
            // result as differing from null.
            if (!DomainEntity.AreNotEqual(type, null)) return;
            // Covers records closed since the start of the IPamm four-week period. Each adds the
            // pips between its close and open price at the instrument's price power, minus
            // commission. Pending orders and records without a close price add 0.
            var balance = ClientHistoryPositionProcessor.HistoryRecords.Where(p => p.DateClosed >= DatePeriodExt.GetIpamm4WeeksDateStart(DatePeriod.IPamm4Weeks)).Sum(p => !p.ExecutionRule.IsPending() && p.ClosePrice.HasValue ? (decimal)TradeMath.CalculatePips(p.ClosePrice.Value, p.OpenPrice, p.ExecutionRule, ClientTradeProcessor.Current.TestPartition[p.InstrumentId].PricePower) - p.Comission : 0);
            type.SetIpammBalance(balance);
            _reportsContext.ReportsVm.Balance = balance;
        }

        protected override bool CheckPosition(BaseResultHistoryWatchVm position)
        {
            bool isCoincidence = base.CheckPosition(position);
            // A missing reports view model rejects every position, so nothing is listed until the
            // report exists.
            if (!isCoincidence || _reportsContext.ReportsVm == null)
                return false;

            bool isCoincidenceInReport = _reportsContext.ReportsVm.CheckPosition(position);
            // A position inside the filter period but rejected by the report means the report is
            // not showing the full history.
            if (!isCoincidenceInReport)
                IsFullHistoryDisplayed = false;

            return isCoincidenceInReport;
        }

        protected override bool IsFullHistoryDisplay()
        {
            // проверка, отчет отображается полностью или нет
            if (_reportsContext.ReportsVm == null)
                return false;

            // Full display needs the filter to start no later than the first money transfer and to
            // end no later than 23:59:59 on the last tick's date. For example, a last tick at
            // 10:00 on some day gives a limit of 23:59:59 on that same day.
            if (ClientHistoryPositionProcessor.FirstMoneyTransferDateTime >= PositionPeriodFilter.From)
                return PositionPeriodFilter.To <= _reportsContext.ReportsVm.InstrumentsProcessor.LastTickTime.Date.AddHours(23).AddMinutes(59).AddSeconds(59);

            return false;
        }
    }
}
