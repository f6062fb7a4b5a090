using System;
using System.Collections.Generic;
using GarsaVik.Model.Trade;

namespace Model.Client
{
    /// <summary>
    /// The trade account logged in to: its conditions, currency, balance, open positions, the
    /// instruments' trade conditions and the services it works through.
    /// </summary>
    public abstract partial class TradeAccount : AggregateRoot
    {
        protected TradeAccount(Guid id, string number, AccountCategory type, TradeAccountType tradeAccountType,
            Currency currency, decimal balance, IEnumerable<ClientPosition> positions, List<InstrumentTradeConditions> levels,
            IEventManager domainEvents, IPositionService positionService, IMarketService marketService, IClientSignalService signalService,
            IClientTradeAccountRepository accounts, ISystemLog systemLog, IClientHistoryPositionProcessor historyProcessor, bool isDealer)
            : base(id, domainEvents)
        {
            Number = number;
            Type = type;
            TradeAccountType = tradeAccountType;
            Currency = currency;
            Balance = balance;
            OpenPositions = new List<ClientPosition>(positions);
            Levels = levels;
            PositionService = positionService;
            MarketService = marketService;
            SignalService = signalService;
            Accounts = accounts;
            SystemLog = systemLog;
            HistoryProcessor = historyProcessor;
            IsDealer = isDealer;
        }

        public string Number { get; }

        public AccountCategory Type { get; }

        public TradeAccountType TradeAccountType { get; }

        public Currency Currency { get; }

        public decimal Balance { get; protected set; }

        /// <summary>
        /// The open positions.
        /// </summary>
        public List<ClientPosition> OpenPositions { get; }

        /// <summary>
        /// Trade conditions of the account's instruments.
        /// </summary>
        public List<InstrumentTradeConditions> Levels { get; }

        public IPositionService PositionService { get; }

        public IMarketService MarketService { get; }

        public IClientSignalService SignalService { get; }

        public IClientTradeAccountRepository Accounts { get; }

        public ISystemLog SystemLog { get; }

        public IClientHistoryPositionProcessor HistoryProcessor { get; }

        public bool IsDealer { get; }
    }
}
