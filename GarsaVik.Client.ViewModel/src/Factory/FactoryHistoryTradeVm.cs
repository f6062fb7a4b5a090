/*
 * Turns trade history records into view models for history rows. CreateClosedPositionViewModel
 * branches on position.DisposeActivator(). When that is true, it builds a zero-profit row from the
 * state order, or returns null when that order has no execution date. When it is false,
 * CreatePositionsFromClosedOrder builds a full closed row with lots, pips, profit, stop levels and
 * a pending-order comment prefix. GetSLAndTP supplies the stop-loss and take-profit figures for
 * both paths. Money transfer logs become rows only for sent or received transfers.
 */
using System.Linq;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Model.Programming;
using OrderType = GarsaVik.Model.Trade.OrderType;

namespace GarsaVik.Client.ViewModel.Factory
{
    public class FactoryHistoryTradeVm : IFactoryHistoryTradeVm
    {
        private readonly string _uiLotFormat;
        private readonly IClientTradeProcessor _clientTradeProcessor;
        private readonly IInstrumentsVm _instrumentsVm;

        public FactoryHistoryTradeVm(IClientTradeProcessor clientTradeProcessor, IInstrumentsVm instrumentsVm)
        {
            _clientTradeProcessor = clientTradeProcessor;
            _instrumentsVm = instrumentsVm;
            // Builds "N2", the two-decimal numeric format string that every row gets for
            // displaying lots.
            _uiLotFormat = "N" + 2;
        }

        /// <summary>
        /// Each output stays 0 when nothing applies. sl and tp come from the closing order's
        /// execution price when its rule is stop or limit, respectively. The asked values come from
        /// the latest-executed stop-loss or take-profit order, and only for the close reasons
        /// listed below.
        /// </summary>
        private static void GetSLAndTP(HistoryPositionRecord position, 
            OrderDetails closeOrder, out double sl, out double tp, out double askedSl, out double askedTp)
        {
            sl = 0;
            tp = 0;
            askedSl = 0;
            askedTp = 0;

            if (closeOrder != null)
            {
                if (closeOrder.ExecutionRule.IsStop())
                    sl = closeOrder.ExecutionPrice.Value;
            }

            if (closeOrder != null)
            {
                if (closeOrder.ExecutionRule.IsLimit())
                    tp = closeOrder.ExecutionPrice.Value;
            }

            // Newest execution first, so ElementAt(0) is the latest stop-loss order.
            var slOrders = position.GetStopLossOrders()
                .OrderByDescending(o => o.DateExecuted);
            if (slOrders.Any())
            {
                var lastSlOrder = slOrders.ElementAt(0);
                if (lastSlOrder.CloseReason == OrderCloseReason.StopLoss ||
                    lastSlOrder.CloseReason == OrderCloseReason.None)
                    askedSl = lastSlOrder.AskedPrice;
            }

            var tpOrders = position.GetTakeProfitOrders()
                .OrderByDescending(o => o.DateExecuted);
            if (tpOrders.Any())
            {
                var lastTpOrder = tpOrders.ElementAt(0);
                if (lastTpOrder.CloseReason == OrderCloseReason.PositionClosed ||
                    lastTpOrder.CloseReason == OrderCloseReason.None)
                    askedTp = lastTpOrder.AskedPrice;
            }
        }

        private ClosedPositionViewModel CreatePositionsFromClosedOrder(HistoryPositionRecord position, System.Guid instrumentId,
                                                                        IClientTradeProcessor clientTradeProcessor, IInstrumentsVm instrumentsVm, 
                                                                        bool isIPamm)
        {
            var openingOrder = position.GetStateOrder();
            var closingOrder = position.GetStateOrder();
            var closedOrders = position.GetClosingDeals();

            // Expects exactly one closing deal: more than one throws here, and none fails at the
            // index below.
            if (closedOrders.Length > 1)
                throw new System.Exception("In partially closed position only one closed order");

            var idClosedOrder = closedOrders[0];

            // The absolute value drops the sign, so the row shows a positive lot count.
            decimal lots = System.Math.Abs(closingOrder.ExecutionLots.Value);

            var iinstrument = System.Linq.Enumerable.FirstOrDefault(_instrumentsVm.Instruments, instr => instr.Id == instrumentId);
            int positionPoints = 0;
            // If the instrument id is not among the loaded instruments, the pip count stays 0.
            if (iinstrument != null)
            {
                positionPoints = position.ClosePrice.Value.CalculatePips(position.OpenPrice, position.ExecutionRule, iinstrument.Model.PricePower);
            }

            decimal profit = 0;
            // For an IPamm account, profit is the pip count, so 25 pips gives 25; otherwise it is
            // the closing deal's TradeResult, or 0 when that is null.
            if (isIPamm)
            {
                profit = positionPoints;
            }
            else
            {
                if (idClosedOrder.TradeResult != null)
                {
                    profit = idClosedOrder.TradeResult.Value;
                }
            }

            var comment = position.Comment;
            // For a pending opening rule, the rule in brackets is prefixed to the comment unless
            // it is already there: comment "x" becomes "[rule] x", and an empty comment becomes
            // "[rule] " with a trailing space.
            var pendingOrderAttribute = openingOrder.ExecutionRule.IsPending() ? string.Format("[{0}]", openingOrder.ExecutionRule) : null;
            if (!string.IsNullOrEmpty(pendingOrderAttribute))
            {
                if (string.IsNullOrEmpty(comment) || !comment.Contains(pendingOrderAttribute))
                    comment = string.Format("{0} {1}", pendingOrderAttribute, comment);
            }
            
            double sl;
            double tp;
            double askedSl;
            double askedTp;
            // Passing the closing deal lets sl and tp come from its rule and execution price.
            GetSLAndTP(position, idClosedOrder, out sl, out tp, out askedSl, out askedTp);

            var closedPositionVm = new ClosedPositionViewModel(position.Id, position.Number, position.PNumber, position.DateCreated, comment, profit,
                                                               instrumentId, _uiLotFormat, position.LoadOptions.Value, lots,
                                                               position.ClosePrice.Value, position.ExecutionRule, positionPoints,
                                                               position.FullOvernight, sl, tp, askedSl, askedTp, position.FullCommission,
                                                               position.OpenPrice, instrumentsVm, closingOrder.StrategyId);

            return closedPositionVm;
        }

        public BaseResultHistoryWatchVm CreateClosedPositionViewModel(System.Guid instrumentId, HistoryPositionRecord position, bool isIPamm)
        {
            if (position.DisposeActivator())
            {
                double sl = 0, tp = 0, askedSl = 0, askedTp = 0;
                // With no closing order, sl and tp stay 0 and only the asked values can be filled.
                GetSLAndTP(position, null, out sl, out tp, out askedSl, out askedTp);

                var closeTime = position.GetStateOrder();
                System.DateTime? payTime = closeTime.DateExecuted;

                // Without an execution date no row is built, so callers must handle null.
                if (payTime == null)
                    return null;

                string comment = "";
                // Canceled and expired orders become CanceledLimitPositionViewModel rows; the tag
                // is joined to the order comment with no space, for example "[Expired]" plus
                // "note" gives "[Expired]note".
                if (closeTime.CloseReason == OrderCloseReason.ManuallyCanceled ||
                    closeTime.CloseReason == OrderCloseReason.Expired ||
                    closeTime.CloseReason == OrderCloseReason.ManuallyCanceledByInit)
                {
                    switch (closeTime.CloseReason)
                    {
                        case OrderCloseReason.ManuallyCanceled:
                            {
                                comment = "[Canceled]" + closeTime.Comment;
                            }
                            break;
                        case OrderCloseReason.Expired:
                            {
                                comment = "[Expired]" + closeTime.Comment;
                            }
                            break;
                        case OrderCloseReason.ManuallyCanceledByInit:
                            {
                                comment = "[Canceled]" + closeTime.Comment;
                            }
                            break;
                    }

                    return new CanceledLimitPositionViewModel(position.Id, position.Number, null, closeTime.Created, comment, 0, instrumentId, _uiLotFormat, payTime.Value,
                                              position.Lots, 0, position.ExecutionRule, 0, 0, sl, tp, askedSl, askedTp, 0, position.OpenPrice, _instrumentsVm, closeTime.StrategyId);
                }

                // Any other close reason gives a plain closed row with an empty comment and zero
                // profit, pips, overnight and commission.
                return new ClosedPositionViewModel(position.Id, position.Number, null, closeTime.Created, comment, 0, instrumentId, _uiLotFormat, payTime.Value,
                                              position.Lots, 0, position.ExecutionRule, 0, 0, sl, tp, askedSl, askedTp, 0, position.OpenPrice, _instrumentsVm, closeTime.StrategyId);
            }

            return CreatePositionsFromClosedOrder(position, instrumentId, _clientTradeProcessor, _instrumentsVm, isIPamm);
        }

        public MoneyTransferLogVm CreateClosedPositionViewModelFromTransactionLog(MoneyTransferLog moneyTransferLog)
        {
            // The amount's sign is flipped, so 100 is shown as -100; every other transaction type
            // yields null.
            if (moneyTransferLog.Type == MoneyTransactionType.Sent || moneyTransferLog.Type == MoneyTransactionType.Received)
                return new MoneyTransferLogVm(moneyTransferLog.Number, null, moneyTransferLog.Time, moneyTransferLog.Description, moneyTransferLog.Amount*-1, moneyTransferLog.Type);

            return null;
        }
    }
}
