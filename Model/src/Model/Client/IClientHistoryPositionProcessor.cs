using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// Processor of the trade account's position history: the closed positions and the money
    /// transfers of the requested period, filtered by instrument and strategy.
    /// </summary>
    public interface IClientHistoryPositionProcessor
    {
        /// <summary>
        /// The positions of the history.
        /// </summary>
        IEnumerable<ClientPosition> Positions { get; }

        /// <summary>
        /// The closed positions that pass the instrument and strategy filters.
        /// </summary>
        IList<HistoryPositionRecord> FilteredPositions { get; }

        /// <summary>
        /// The records of the history.
        /// </summary>
        IList<IHistoryRecord> HistoryRecords { get; }

        IEnumerable<MoneyTransferLog> MoneyTransferLogs { get; }

        DateTime FirstMoneyTransferDateTime { get; }

        /// <summary>
        /// Whether the history of the account logged in to is loaded.
        /// </summary>
        bool IsHistoryLoaded { get; }

        void LoadHistoryPositions(DateTime from, DateTime to, bool ipamm4Weeks);

        /// <summary>
        /// A position closed since the history was requested.
        /// </summary>
        void Add(HistoryPositionRecord record);

        Task<decimal> GetBalance(DateTime from);

        /// <summary>
        /// The date the trade quality period starts from; a default date asks for the default one.
        /// </summary>
        DateTime GetTradeQualityStart(DateTime from);

        /// <summary>
        /// The last positions of the history, or all when last is false.
        /// </summary>
        IEnumerable<ClientPosition> GetLastPositions(bool last);

        /// <summary>
        /// The positions of an instrument closed on a day.
        /// </summary>
        IEnumerable<ClientPosition> GetPositionsClosedOn(DateTime day, Guid instrumentId);

        /// <summary>
        /// Filters the closed positions by instrument symbols and strategies.
        /// </summary>
        void FilterPositions(IList<string> symbols, IList<Guid?> strategyIds, IList<HistoryPositionRecord> positions, bool notify);

        /// <summary>
        /// The history records of the parts of a partially closed position.
        /// </summary>
        IEnumerable<HistoryPositionRecord> GetPartRecords(IList<ClientPosition> parts, ClientPosition position);
    }
}
