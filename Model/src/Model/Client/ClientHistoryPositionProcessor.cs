using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Trade.Events;

namespace Model.Client
{
    /// <summary>
    /// The client history position processor: the closed positions and money transfers of the
    /// trade account logged in to, requested from the position service. The whole history is
    /// requested at login, and the positions the account reports closed since join it; the history
    /// views then load a period of it and filter its positions by instrument and strategy. Each load
    /// is announced on the account's channel.
    /// </summary>
    [Export(typeof(IClientHistoryPositionProcessor))]
    public sealed class ClientHistoryPositionProcessor : IClientHistoryPositionProcessor
    {
        /// <summary>
        /// How many of the last positions GetLastPositions(true) gives.
        /// </summary>
        private const int LastPositionsCount = 100;

        private readonly IEventManager eventManager;
        private readonly IPositionService positionService;
        private readonly IInstrumentsProcessor instrumentsProcessor;
        private TradeAccount account;
        private ClientPosition[] allPositions = new ClientPosition[0];
        private MoneyTransferLog[] allMoneyTransfers = new MoneyTransferLog[0];
        private List<HistoryPositionRecord> records = new List<HistoryPositionRecord>();
        private DateTime loadedFrom = DateTime.MinValue, loadedTo = DateTime.MaxValue;

        public ClientHistoryPositionProcessor(TradeAccount account, IEventManager eventManager, IPositionService positionService,
            ConditionAttributeFunctionType repositoryFactory, IMarketService marketService, IInstrumentsProcessor instrumentsProcessor)
        {
            this.account = account;
            this.eventManager = eventManager;
            this.positionService = positionService;
            this.instrumentsProcessor = instrumentsProcessor;
            Positions = allPositions;
            FilteredPositions = new List<HistoryPositionRecord>();
            HistoryRecords = new List<IHistoryRecord>();
            MoneyTransferLogs = allMoneyTransfers;
            eventManager.Subscribe<AccountLoggedInEvent>(OnAccountLoggedIn);
        }

        public IEnumerable<ClientPosition> Positions { get; private set; }

        public IList<HistoryPositionRecord> FilteredPositions { get; private set; }

        public IList<IHistoryRecord> HistoryRecords { get; private set; }

        public IEnumerable<MoneyTransferLog> MoneyTransferLogs { get; private set; }

        public DateTime FirstMoneyTransferDateTime { get; private set; }

        public bool IsHistoryLoaded { get; private set; }

        /// <summary>
        /// The positions closed and the money transferred in the period, from the history requested
        /// at login.
        /// </summary>
        public void LoadHistoryPositions(DateTime from, DateTime to, bool ipamm4Weeks)
        {
            loadedFrom = from;
            loadedTo = to;
            Positions = allPositions.Where(p => p.DateClosed >= from && p.DateClosed <= to).ToArray();
            MoneyTransferLogs = allMoneyTransfers.Where(l => l.Time >= from && l.Time <= to).ToArray();
            records = Positions.Select(p => new HistoryPositionRecord(p)).ToList();
            FilteredPositions = new List<HistoryPositionRecord>(records);
            HistoryRecords = records.Cast<IHistoryRecord>().ToList();
            Announce();
        }

        /// <summary>
        /// A position the account reports closed since login: it takes the place of one of the same
        /// position in the history, and the period loaded last is loaded and announced again.
        /// </summary>
        public void Add(HistoryPositionRecord record)
        {
            allPositions = allPositions.Where(p => p.Id != record.Id).Concat(new[] { record.Model }).ToArray();
            LoadHistoryPositions(loadedFrom, loadedTo, false);
        }

        public Task<decimal> GetBalance(DateTime from)
        {
            return positionService.GetBalance(from);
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

        /// <summary>
        /// Fills positions with the loaded ones whose instrument is among the symbols and whose
        /// strategy is among the strategies; an empty list lets all through.
        /// </summary>
        public void FilterPositions(IList<string> symbols, IList<Guid?> strategyIds, IList<HistoryPositionRecord> positions, bool notify)
        {
            var passed = records.Where(r => (symbols.Count == 0 || symbols.Contains(InstrumentName(r.InstrumentId)))
                                            && (strategyIds.Count == 0 || strategyIds.Contains(r.StrategyId))).ToList();
            positions.Clear();
            foreach (var record in passed)
                positions.Add(record);
            if (notify && account != null)
                eventManager.Publish(account.Id, new HistoryPositionsLoadedEvent(IsHistoryLoaded, HistoryWatchResultsChangedAction.DataChangedAfterCheck));
        }

        /// <summary>
        /// One record for each part, numbered from 1 in the order the parts were closed.
        /// </summary>
        public IEnumerable<HistoryPositionRecord> GetPartRecords(IList<ClientPosition> parts, ClientPosition position)
        {
            return parts.OrderBy(p => p.DateClosed).Select((p, i) => new HistoryPositionRecord(p) { PNumber = i + 1 }).ToArray();
        }

        private string InstrumentName(Guid instrumentId)
        {
            var instrument = instrumentsProcessor.TestPartition[instrumentId];
            return instrument == null ? null : instrument.Name;
        }

        /// <summary>
        /// The whole history of the account is requested; the positions of the account logged in
        /// before are dropped at once.
        /// </summary>
        private void OnAccountLoggedIn(AccountLoggedInEvent message)
        {
            account = message.Account;
            IsHistoryLoaded = false;
            allPositions = new ClientPosition[0];
            allMoneyTransfers = new MoneyTransferLog[0];
            positionService.GetClosedPositionsEx(0, 0).FreeDatabase(task =>
            {
                allPositions = task.Result.Item1;
                allMoneyTransfers = task.Result.Item2;
                FirstMoneyTransferDateTime = allMoneyTransfers.Length == 0 ? DateTime.MinValue : allMoneyTransfers.Min(l => l.Time);
                IsHistoryLoaded = true;
                LoadHistoryPositions(DateTime.MinValue, DateTime.MaxValue, false);
            });
        }

        private void Announce()
        {
            if (account == null)
                return;
            eventManager.Publish(account.Id, new ClosedPositionsModifiedEvent(FilteredPositions.ToArray(), IsHistoryLoaded));
            eventManager.Publish(account.Id, new MoneyTransferLogsModifiedEvent(MoneyTransferLogs, IsHistoryLoaded));
        }
    }
}
