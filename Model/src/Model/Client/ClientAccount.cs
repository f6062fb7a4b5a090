using System;
using System.Collections.Generic;
using GarsaVik.Model.Trade;

namespace Model.Client
{
    /// <summary>
    /// A demo or trader account, with the default leverages of weekdays and holidays.
    /// </summary>
    public sealed class ClientAccount : TradeAccount
    {
        public ClientAccount(Guid id, string number, AccountCategory type, TradeAccountType tradeAccountType,
            int defaultWeekDayLeverage, int defaultHolidayLeverage,
            Currency currency, decimal balance, IEnumerable<ClientPosition> positions, List<InstrumentTradeConditions> levels,
            IEventManager domainEvents, IPositionService positionService, IMarketService marketService, IClientSignalService signalService,
            IClientTradeAccountRepository accounts, ISystemLog systemLog, IClientHistoryPositionProcessor historyProcessor, bool isDealer)
            : base(id, number, type, tradeAccountType, currency, balance, positions, levels, domainEvents, positionService, marketService, signalService,
                accounts, systemLog, historyProcessor, isDealer)
        {
            DefaultWeekDayLeverage = defaultWeekDayLeverage;
            DefaultHolidayLeverage = defaultHolidayLeverage;
        }

        public int DefaultWeekDayLeverage { get; }

        public int DefaultHolidayLeverage { get; }

        /// <summary>
        /// The default leverages under the names the callers use.
        /// </summary>
        public int Leverage => DefaultWeekDayLeverage;

        public int HolidayLeverage => DefaultHolidayLeverage;
    }
}
