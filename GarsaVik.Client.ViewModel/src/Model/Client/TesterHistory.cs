using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Model.Client
{
    /// <summary>
    /// The tester's history processor: the records of a run (the positions and parts closed, in the
    /// order they closed, and the money transfers put among them), its first transfer at the test's
    /// start, and a period of the closed positions loaded for the history views.
    /// </summary>
    public sealed class TesterHistory : IClientHistoryPositionProcessor
    {
        private const int LastPositionsCount = 100;

        private readonly IInstrumentsProcessor instrumentsProcessor;
        private readonly decimal balance;
        private DateTime loadedFrom = DateTime.MinValue, loadedTo = DateTime.MaxValue;

        public TesterHistory(DateTime from, decimal balance, IInstrumentsProcessor instrumentsProcessor)
        {
            this.balance = balance;
            this.instrumentsProcessor = instrumentsProcessor;
            FirstMoneyTransferDateTime = from;
            HistoryRecords = new List<IHistoryRecord>();
            LoadHistoryPositions(DateTime.MinValue, DateTime.MaxValue, false);
        }

        public IEnumerable<ClientPosition> Positions { get; private set; }

        public IList<HistoryPositionRecord> FilteredPositions { get; private set; }

        public IList<IHistoryRecord> HistoryRecords { get; }

        public IEnumerable<MoneyTransferLog> MoneyTransferLogs { get; private set; }

        public DateTime FirstMoneyTransferDateTime { get; }

        public bool IsHistoryLoaded => true;

        /// <summary>
        /// A position or part closed in the run; it joins the period loaded when it falls in it.
        /// </summary>
        public void Add(HistoryPositionRecord record)
        {
            lock (HistoryRecords)
                HistoryRecords.Add(record);
            LoadHistoryPositions(loadedFrom, loadedTo, false);
        }

        public void LoadHistoryPositions(DateTime from, DateTime to, bool ipamm4Weeks)
        {
            loadedFrom = from;
            loadedTo = to;
            lock (HistoryRecords)
            {
                FilteredPositions = HistoryRecords.OfType<HistoryPositionRecord>().Where(p => p.DateClosed >= from && p.DateClosed <= to).ToList();
                MoneyTransferLogs = HistoryRecords.OfType<MoneyTransferLog>().Where(l => l.Time >= from && l.Time <= to).ToArray();
            }
            Positions = FilteredPositions.ToArray();
        }

        /// <summary>
        /// The starting balance with the results closed before the date.
        /// </summary>
        public Task<decimal> GetBalance(DateTime from)
        {
            lock (HistoryRecords)
                return Task.FromResult(balance + HistoryRecords.OfType<HistoryPositionRecord>().Where(p => p.DateClosed < from).Sum(p => p.Total));
        }

        public DateTime GetTradeQualityStart(DateTime from)
        {
            return from == default(DateTime) || from < FirstMoneyTransferDateTime ? FirstMoneyTransferDateTime : from;
        }

        public IEnumerable<ClientPosition> GetLastPositions(bool last)
        {
            var positions = Positions.OrderByDescending(p => p.DateClosed);
            return last ? positions.Take(LastPositionsCount).ToArray() : positions.ToArray();
        }

        public IEnumerable<ClientPosition> GetPositionsClosedOn(DateTime day, Guid instrumentId)
        {
            return Positions.Where(p => p.InstrumentId == instrumentId && p.DateClosed.Date == day.Date).ToArray();
        }

        public void FilterPositions(IList<string> symbols, IList<Guid?> strategyIds, IList<HistoryPositionRecord> positions, bool notify)
        {
            var passed = FilteredPositions.Where(r => (symbols.Count == 0 || symbols.Contains(instrumentsProcessor.TestPartition[r.InstrumentId]?.Name))
                                                   && (strategyIds.Count == 0 || strategyIds.Contains(r.StrategyId))).ToList();
            positions.Clear();
            foreach (var record in passed)
                positions.Add(record);
        }

        public IEnumerable<HistoryPositionRecord> GetPartRecords(IList<ClientPosition> parts, ClientPosition position)
        {
            return parts.OrderBy(p => p.DateClosed).Select((p, i) => new HistoryPositionRecord(p) { PNumber = i + 1 }).ToArray();
        }
    }
}
