/*
 * Computes a simulated exit result for every trade from quotes at that trade's closing time. For
 * each trade, FindRelatedTrades collects earlier market trades from history and overlapping trades
 * from the analysed set. GroupByQuote splits them by instrument, fetches one quote per instrument
 * and caches a spread per quote. StartCalculation then runs CalculateGroup on a background task
 * and reports a total per trade. The cancel flag is shared by all steps: each returns early once
 * it is set, and StartAnalysis clears it when the run ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Trade;

namespace Model
{
    public sealed class TradeExitAnalysis
    {
        private readonly IQuoteProvider quoteProvider;
        private readonly IExitSimulation simulation;
        private readonly ISpreadCalculator spreadCalculator;
        private readonly BitmapConverterFunctionType[] trades;
        private readonly BitmapConverterFunctionType[] history;
        /// <summary>
        /// Set by CancelAnalysis and read from background tasks; it is reset only in
        /// StartAnalysis's first continuation after a cancelled run.
        /// </summary>
        private bool cancelRequested;
        private bool noSpread;
        /// <summary>
        /// Maps each trade ID to a text log that CalculateGroup extends with one entry per
        /// simulated part; it starts as an empty string for every trade.
        /// </summary>
        public readonly Dictionary<Guid, string> previousAddress;
        /// <summary>
        /// Holds only the groups for the trade currently being prepared; QuoteEditor clears it
        /// after handing a copy to StartCalculation.
        /// </summary>
        private readonly Dictionary<BitmapConverterFunctionType, IEnumerable<KeyValuePair<FileLoaderFunctionType, IEnumerable<BitmapConverterFunctionType>>>> tradeGroups = new Dictionary<BitmapConverterFunctionType, IEnumerable<KeyValuePair<FileLoaderFunctionType, IEnumerable<BitmapConverterFunctionType>>>>();
        /// <summary>
        /// Spread per quote, written by GroupByQuote and read by CalculateGroup tasks, so every
        /// access is locked; the first spread stored for a quote is kept.
        /// </summary>
        private readonly Dictionary<FileLoaderFunctionType, decimal?> spreads = new Dictionary<FileLoaderFunctionType, decimal?>();

        public TradeExitAnalysis(IEnumerable<BitmapConverterFunctionType> trades, IEnumerable<BitmapConverterFunctionType> history, IQuoteProvider quoteProvider, IExitSimulation simulation, ISpreadCalculator spreadCalculator)
        {
            this.quoteProvider = quoteProvider;
            this.simulation = simulation;
            this.spreadCalculator = spreadCalculator;
            // When the calculator is the shared instance in PathTokenFunctionType.versionList,
            // spread caching is skipped and CalculateGroup uses a null-based spread instead.
            noSpread = ReferenceEquals(this.spreadCalculator, PathTokenFunctionType.versionList);
            if (trades == null)
            {
                throw new ArgumentNullException(WindowTypeFunctionType.FreeDatabase(501));
            }
            if (history == null)
            {
                throw new ArgumentNullException(WindowTypeFunctionType.FreeDatabase(532));
            }
            if (quoteProvider == null)
            {
                throw new ArgumentNullException(WindowTypeFunctionType.FreeDatabase(563));
            }
            if (simulation == null)
            {
                throw new ArgumentNullException(WindowTypeFunctionType.FreeDatabase(582));
            }
            // Copies both sequences into arrays so later changes to the caller's collections do
            // not affect the analysis.
            this.trades = trades.ToArray();
            this.history = history.ToArray();
            // Seeds the log map with an empty entry per trade, so CalculateGroup can read
            // previousAddress[trade.ID] without a missing-key failure; duplicate IDs share one
            // entry.
            previousAddress = new Dictionary<Guid, string>(this.trades.Count());
            for (int index = 0; index < DeviceEditorFunctionType.FreeComponent(this.trades); index++)
            {
                BitmapConverterFunctionType trade = this.trades[index];
                previousAddress[trade.ID] = "";
            }
        }

        public void CancelAnalysis()
        {
            cancelRequested = true;
        }

        public void StartAnalysis(Action<decimal, BitmapConverterFunctionType> onResult, Action<bool> onFinished)
        {
            TaskContinuations.ClearSymbol(
                TaskContinuations.FreeDatabase(
                    TaskContinuations.SortProcess(Task.Factory, new Action(() => QuoteEditor(onResult))),
                    new Action<Task>(task =>
                    {
                        // A cancelled run resets the flag so the next StartAnalysis starts clean,
                        // and it skips the onFinished(false) call.
                        if (cancelRequested)
                        {
                            cancelRequested = false;
                            return;
                        }
                        onFinished(false);
                    })),
                new Action<Task>(task => onFinished(true)));
        }

        /// <summary>
        /// Blocks until every per-trade calculation task has finished, so callers should not run it
        /// on a thread that must stay responsive.
        /// </summary>
        public void QuoteEditor(Action<decimal, BitmapConverterFunctionType> onResult)
        {
            List<Task> tasks = new List<Task>();
            for (int index = 0; index < DeviceEditorFunctionType.FreeComponent(trades); index++)
            {
                BitmapConverterFunctionType trade = trades[index];
                IEnumerable<BitmapConverterFunctionType> related = FindRelatedTrades(trade);
                if (related != null)
                {
                    // FindRelatedTrades returns null only after cancellation, so no group is added
                    // for that trade.
                    tradeGroups.Add(trade, GroupByQuote(related, trade));
                }
                // Because the map is cleared right after each trade's task is started, each batch
                // holds at most one trade.
                if (tradeGroups.Count != 0)
                {
                    tasks.Add(StartCalculation(onResult));
                    tradeGroups.Clear();
                }
            }
            if (tradeGroups.Count != 0)
            {
                tasks.Add(StartCalculation(onResult));
                tradeGroups.Clear();
            }
            Task.WaitAll(tasks.ToArray());
        }

        private Task StartCalculation(Action<decimal, BitmapConverterFunctionType> onResult)
        {
            // Snapshot of tradeGroups, so the task is unaffected when QuoteEditor clears the
            // shared map immediately afterwards.
            Dictionary<BitmapConverterFunctionType, IEnumerable<KeyValuePair<FileLoaderFunctionType, IEnumerable<BitmapConverterFunctionType>>>> batch = new Dictionary<BitmapConverterFunctionType, IEnumerable<KeyValuePair<FileLoaderFunctionType, IEnumerable<BitmapConverterFunctionType>>>>(tradeGroups);
            return Task.Factory.StartNew(() =>
            {
                decimal total = 0m;
                foreach (KeyValuePair<BitmapConverterFunctionType, IEnumerable<KeyValuePair<FileLoaderFunctionType, IEnumerable<BitmapConverterFunctionType>>>> entry in batch)
                {
                    foreach (KeyValuePair<FileLoaderFunctionType, IEnumerable<BitmapConverterFunctionType>> group in entry.Value)
                    {
                        // total is declared outside the entry loop, so it carries over between
                        // entries of the same batch; with one trade per batch it is that trade's
                        // total.
                        total = EditorDictionaryFunctionType.FreeComponent(total, CalculateGroup(group.Key, group.Value, entry.Key));
                    }
                    onResult(total, entry.Key);
                }
            });
        }

        private IEnumerable<KeyValuePair<FileLoaderFunctionType, IEnumerable<BitmapConverterFunctionType>>> GroupByQuote(IEnumerable<BitmapConverterFunctionType> related, BitmapConverterFunctionType trade)
        {
            if (cancelRequested)
            {
                return null;
            }
            List<KeyValuePair<FileLoaderFunctionType, IEnumerable<BitmapConverterFunctionType>>> result = new List<KeyValuePair<FileLoaderFunctionType, IEnumerable<BitmapConverterFunctionType>>>();
            // Pending trades are excluded; the remaining trades are grouped by instrument so each
            // instrument needs only one quote lookup.
            IEnumerable<IGrouping<Guid, BitmapConverterFunctionType>> groups = related
                .Where(item => !item.ExecutionRule.IsPending())
                .GroupBy(item => item.InstrumentId);
            foreach (IGrouping<Guid, BitmapConverterFunctionType> group in groups)
            {
                // The quote is taken at the analysed trade's closing time, not each related
                // trade's own time; instruments with no quote are dropped.
                FileLoaderFunctionType quote = GetQuote(group.Key, trade.DateClosed);
                if (quote != null)
                {
                    if (!noSpread)
                    {
                        // The spread is computed from the group's first trade only, and it is
                        // stored under the quote object.
                        decimal spread = spreadCalculator.ClearSymbol(group.First(), quote);
                        lock (spreads)
                        {
                            if (!spreads.ContainsKey(quote))
                            {
                                spreads.Add(quote, spread);
                            }
                        }
                    }
                    result.Add(new KeyValuePair<FileLoaderFunctionType, IEnumerable<BitmapConverterFunctionType>>(quote, group));
                }
            }
            return result;
        }

        private decimal CalculateGroup(FileLoaderFunctionType quote, IEnumerable<BitmapConverterFunctionType> group, BitmapConverterFunctionType trade)
        {
            if (cancelRequested)
            {
                return 0m;
            }
            decimal total = 0m;
            // Quotes whose Open or Close is zero, within double.Epsilon, contribute nothing, so
            // such a group returns 0.
            if (quote != null && Math.Abs(quote.Open - 0d) > double.Epsilon && Math.Abs(quote.Close - 0d) > double.Epsilon)
            {
                decimal? spread;
                if (!noSpread)
                {
                    lock (spreads)
                    {
                        // Safe to index directly: GroupByQuote stored an entry for every quote it
                        // returned whenever noSpread is false.
                        spread = spreads[quote];
                    }
                }
                else
                {
                    decimal? none = default(decimal?);
                    // The null spread is passed by reference, so this call may replace it before
                    // it reaches the simulation.
                    OptionsDictionaryFunctionType.FreeComponent(ref none);
                    spread = none;
                }
                foreach (BitmapConverterFunctionType item in group)
                {
                    decimal profit = simulation.SortProcess(item, quote, spread);
                    string label = EmulatorSiteFunctionType.FreeComponent(WindowTypeFunctionType.FreeDatabase(473), item.PartiallyNumber);
                    // Pads the label with the FreeDatabase(476) text once for each character it
                    // falls short of 15; for example, a 9-character label gets 6 appends, and a
                    // label of 15 or more characters gets none.
                    for (int length = label.Length, index = 0; index < 15 - length; index++)
                    {
                        label = EmulatorSiteFunctionType.FreeComponent(label, WindowTypeFunctionType.FreeDatabase(476));
                    }
                    object[] parts = MenuDesignerFunctionType.FreeComponent(5);
                    // Several calculation tasks can write this shared map at once, so the
                    // read-append-write runs under its lock. Each part adds the label, a
                    // separator, the profit and a closing piece to that trade's log.
                    lock (previousAddress)
                    {
                        parts[0] = previousAddress[trade.ID];
                        parts[1] = label;
                        parts[2] = WindowTypeFunctionType.FreeDatabase(479);
                        parts[3] = profit;
                        parts[4] = WindowTypeFunctionType.FreeDatabase(498);
                        previousAddress[trade.ID] = string.Concat(parts);
                    }
                    total = EditorDictionaryFunctionType.FreeComponent(total, profit);
                }
            }
            return total;
        }

        private FileLoaderFunctionType GetQuote(Guid instrumentId, DateTime date)
        {
            if (cancelRequested)
            {
                return null;
            }
            return quoteProvider.SortProcess(instrumentId, date);
        }

        /// <summary>
        /// Returns null when cancelled, otherwise the related trades as a materialized array.
        /// </summary>
        private IEnumerable<BitmapConverterFunctionType> FindRelatedTrades(object source)
        {
            if (cancelRequested)
            {
                return null;
            }
            BitmapConverterFunctionType trade = AddinEditorFunctionType.FreeComponent(source);
            if (history == null)
            {
                return new List<BitmapConverterFunctionType>();
            }
            // Earlier trades are non-null market-executed history items whose creation date passes
            // the date check against the analysed trade's closing date.
            List<BitmapConverterFunctionType> earlier = history.ToList()
                .Where(item => item != null
                    && MethodConverterFunctionType.FreeComponent(item.DateCreated, trade.DateClosed)
                    && item.ExecutionRule.IsMarket())
                .ToList();
            // From the analysed set, this keeps trades that pass both date checks and are either a
            // different trade number or pass the check on PartiallyNumber. The trade itself can
            // therefore appear.
            IEnumerable<BitmapConverterFunctionType> overlapping = trades
                .Where(item => MethodConverterFunctionType.FreeComponent(item.DateCreated, trade.DateClosed)
                    && PcitureQueueFunctionType.FreeComponent(item.DateClosed, trade.DateClosed)
                    && (item.Number != trade.Number || ToolbarTableFunctionType.FreeComponent(item.PartiallyNumber, trade.PartiallyNumber)));
            // Union drops items found in both lists, and ToArray evaluates the deferred trades
            // query now.
            return earlier.Union(overlapping).ToArray();
        }
    }
}
