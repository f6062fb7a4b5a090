using System;
using System.Collections.Generic;
using GarsaVik.Model.Trade;

namespace Model.Client
{
    /// <summary>
    /// An IPamm account: it has a creation date, and the minimum market stop-losses of its
    /// instruments are asked for each time they are read.
    /// </summary>
    public sealed class IpammAccount : TradeAccount
    {
        private readonly Func<Dictionary<Guid, int?>> minStopLosses;

        public IpammAccount(Guid id, string number, AccountCategory type, TradeAccountType tradeAccountType,
            Currency currency, decimal balance, IEnumerable<ClientPosition> positions, List<InstrumentTradeConditions> levels,
            IEventManager domainEvents, IPositionService positionService, IMarketService marketService, IClientSignalService signalService,
            IClientTradeAccountRepository accounts, ISystemLog systemLog, IClientHistoryPositionProcessor historyProcessor, bool isDealer,
            DateTime dateCreation, Func<Dictionary<Guid, int?>> minStopLosses)
            : base(id, number, type, tradeAccountType, currency, balance, positions, levels, domainEvents, positionService, marketService, signalService,
                accounts, systemLog, historyProcessor, isDealer)
        {
            DateCreation = dateCreation;
            this.minStopLosses = minStopLosses;
        }

        public override DateTime DateCreation { get; }

        /// <summary>
        /// The result of the last four weeks, set by the history view.
        /// </summary>
        public decimal IpammBalance { get; private set; }

        /// <summary>
        /// The minimum stop-loss of an instrument in pips, null when it has none.
        /// </summary>
        public int? GetMinStopLoss(Guid instrumentId)
        {
            int? value;
            return InstrumentsMinIPammStopLosses.TryGetValue(instrumentId, out value) ? value : null;
        }

        public void SetIpammBalance(decimal balance)
        {
            IpammBalance = balance;
        }

        public Dictionary<Guid, int?> InstrumentsMinIPammStopLosses
        {
            get { return minStopLosses(); }
        }
    }
}
