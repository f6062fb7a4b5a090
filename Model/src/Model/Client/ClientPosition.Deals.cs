using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;

namespace Model.Client
{
    /// <summary>
    /// What the views read from a position, worked out from its orders: the order that opened it,
    /// the order that gives its state, the executed deals, the closing deals and the stop-loss and
    /// take-profit orders. An order of the other direction than the opening order closes the
    /// position. The result (profit, pips) of an open position is set by whoever prices it.
    /// </summary>
    public partial class ClientPosition : IHistoryRecord, BitmapConverterFunctionType
    {
        private decimal? lots;
        private decimal? profit;
        private string comment;
        private DateTime? dateClosed;

        /// <summary>
        /// Copies a position with its orders and the values set on it.
        /// </summary>
        protected ClientPosition(ClientPosition source)
            : this(source.Id, source.Number, source.AccountId, source.UnregisterPartition, source.MagicNumber, source.OverNight,
                source.Margin, source.Orders, source.Comission, source.MinStopLoss)
        {
            lots = source.lots;
            profit = source.profit;
            comment = source.comment;
            dateClosed = source.dateClosed;
            Pips = source.Pips;
        }

        public event EventHandler DataChanged;

        public Guid InstrumentId => UnregisterPartition;

        public ExecutionRule ExecutionRule
        {
            get
            {
                var state = GetStateOrder();
                // Once its opening order is executed a pending position is a market one.
                return state.DateExecuted.HasValue ? state.ExecutionRule.ToMarketRule() : state.ExecutionRule;
            }
        }

        public DateTime DateCreated => GetOrigin().Created;

        public DateTime? ExpiresAt => GetOrigin().ExpiresAt;

        public Guid? StrategyId => GetOrigin().StrategyId;

        public decimal Lots
        {
            get
            {
                if (lots.HasValue)
                    return lots.Value;
                if (IsPendingOrder())
                    return GetOrigin().AskedLots;
                var opened = Opening().Where(IsDeal).Sum(o => Math.Abs(o.ExecutionLots ?? 0));
                var closed = Closing().Where(IsDeal).Sum(o => Math.Abs(o.ExecutionLots ?? 0));
                return opened - closed;
            }
            set { lots = value; }
        }

        public double OpenPrice
        {
            get
            {
                var state = GetStateOrder();
                return state.ExecutionPrice ?? state.AskedPrice;
            }
        }

        public double? ClosePrice => LastClosingDeal()?.ExecutionPrice;

        public DateTime DateClosed
        {
            get { return dateClosed ?? LastClosingDeal()?.DateExecuted ?? DateTime.MinValue; }
            set { dateClosed = value; }
        }

        public double? StopLoss => ActiveProtection(GetStopLossOrders());

        public double? TakeProfit => ActiveProtection(GetTakeProfitOrders());

        public string Comment
        {
            get { return comment ?? GetStateOrder().Comment; }
            set { comment = value; }
        }

        /// <summary>
        /// The closed result; a position that is still open gets its current result set.
        /// </summary>
        public decimal Profit
        {
            get { return profit ?? GetClosingDeals().Sum(o => o.TradeResult ?? 0); }
            set { profit = value; }
        }

        public int Pips { get; set; }

        /// <summary>
        /// The lots the position was opened with, before any part of it was closed.
        /// </summary>
        public decimal FullLots => Opening().Where(IsDeal).Sum(o => Math.Abs(o.ExecutionLots ?? 0));

        /// <summary>
        /// The number of the part of a partially closed position; a whole position has none.
        /// </summary>
        public virtual string PartiallyNumber => null;

        public decimal FullCommission => Comission;

        public decimal IncreaseFunction => FullCommission;

        public decimal FullOvernight => OverNight;

        /// <summary>
        /// The result less the commission and the swap.
        /// </summary>
        public decimal Total => TradeMath.EstimateProceeds(Profit, FullCommission, FullOvernight);

        public bool IsValid => Orders.Length > 0;

        public PositionState State
        {
            get
            {
                if (IsPendingOrder())
                    return PositionState.Pending;
                if (!Closing().Any(IsDeal))
                    return PositionState.Opened;
                return Lots > 0 ? PositionState.PartiallyFilled : PositionState.Closed;
            }
        }

        /// <summary>
        /// The order that opened the position.
        /// </summary>
        public PositionOrder GetOrigin()
        {
            return Orders.OrderBy(o => o.Created).First();
        }

        /// <summary>
        /// The order that gives the position's state: its last executed opening order, or the order
        /// that opened it while none is executed.
        /// </summary>
        public PositionOrder GetStateOrder()
        {
            return Opening().Where(IsDeal).OrderBy(o => o.DateExecuted).LastOrDefault() ?? GetOrigin();
        }

        public IEnumerable<OrderDetails> GetDeals()
        {
            return Orders.Where(IsDeal);
        }

        public OrderDetails GetLastDeal()
        {
            return GetDeals().OrderBy(o => o.DateExecuted).LastOrDefault();
        }

        /// <summary>
        /// The deals that closed the position, the latest first.
        /// </summary>
        public PositionOrder[] GetClosingDeals()
        {
            return Closing().Where(IsDeal).OrderByDescending(o => o.DateExecuted).ToArray();
        }

        /// <summary>
        /// The stop-loss orders of the position.
        /// </summary>
        public IEnumerable<PositionOrder> GetStopLossOrders()
        {
            return Closing().Where(o => o.ExecutionRule.IsStop());
        }

        /// <summary>
        /// The take-profit orders of the position.
        /// </summary>
        public IEnumerable<PositionOrder> GetTakeProfitOrders()
        {
            return Closing().Where(o => o.ExecutionRule.IsLimit());
        }

        /// <summary>
        /// A pending order that is not executed yet (IsPendingOrder under its other name).
        /// </summary>
        public bool DisposeActivator() => IsPendingOrder();

        public bool IsPendingOrder() => ExecutionRule.IsPending();

        public bool IsOpened() => !IsPendingOrder() && Lots > 0;

        /// <summary>
        /// IsOpened under its other name.
        /// </summary>
        public bool SelectDockingPane() => IsOpened();

        /// <summary>
        /// Whether the position is one of the kinds a close-many request takes; on a real account the
        /// result counts with the commission and the swap.
        /// </summary>
        public bool MatchesCloseFilter(PositionCloseFilter filter, bool isReal)
        {
            var result = isReal ? Total : Profit;
            return (filter & PositionCloseFilter.Pending) != 0 && IsPendingOrder()
                || (filter & PositionCloseFilter.Winning) != 0 && IsOpened() && result > 0
                || (filter & PositionCloseFilter.Losing) != 0 && IsOpened() && result < 0;
        }

        /// <summary>
        /// The parts a position was closed in: for each closing deal, the position made of its
        /// opening order and that deal.
        /// </summary>
        public IList<ClientPosition> GetClosedParts()
        {
            var origin = GetOrigin();
            return Closing().Where(IsDeal).OrderBy(o => o.DateExecuted)
                .Select(deal => new ClientPosition(Id, Number, AccountId, UnregisterPartition, MagicNumber, OverNight, Margin,
                    new[] { origin, deal }, Comission, MinStopLoss))
                .ToList();
        }

        public ClientPosition Copy()
        {
            return new ClientPosition(this);
        }

        Guid IOrder.ID => Id;

        double IOrder.StopLoss => StopLoss ?? 0;

        double IOrder.TakeProfit => TakeProfit ?? 0;

        private IEnumerable<PositionOrder> Opening()
        {
            var buy = GetOrigin().ExecutionRule.IsBuy();
            return Orders.Where(o => o.ExecutionRule.IsBuy() == buy);
        }

        private IEnumerable<PositionOrder> Closing()
        {
            var buy = GetOrigin().ExecutionRule.IsBuy();
            return Orders.Where(o => o.ExecutionRule.IsBuy() != buy);
        }

        private PositionOrder LastClosingDeal()
        {
            return GetClosingDeals().FirstOrDefault();
        }

        private static bool IsDeal(OrderDetails order)
        {
            return order.State == OrderState.Executed && order.DateExecuted.HasValue;
        }

        private static double? ActiveProtection(IEnumerable<PositionOrder> orders)
        {
            var active = orders.LastOrDefault(o => !o.DateExecuted.HasValue && o.State != OrderState.Canceled);
            return active?.AskedPrice;
        }
    }
}
