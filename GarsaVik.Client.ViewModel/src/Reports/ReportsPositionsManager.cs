/*
 * Builds the list of closed market positions for a report period and works out the opening balance
 * and each position's margin before handing control back to the caller. Update or
 * TestingReportsUpdate filters and orders the positions by close time. It then calls GetBalance,
 * which either continues at once with zero or requests the balance for the period start from the
 * position service. When that request completes, InitPositions sets MergedBalance and fills in
 * margins for positions that have an instrument. It then invokes the caller's callback, on the
 * captured synchronization context when the request was asynchronous.
 */
namespace GarsaVik.Client.ViewModel.Reports
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using global::Model;
    using global::Model.Client;
    using GarsaVik.Client.ViewModel.Market;
    using GarsaVik.Client.ViewModel.Workspace;
    using GarsaVik.Model.MarketData;
    using GarsaVik.Model.Trade;
    using NLog;

    #endregion

    public sealed class ReportsPositionsManager
    {
        #region Static Fields

        private static Logger _logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Fields

        /// <summary>
        /// Source of the report view model, which supplies the history positions, the tool bar
        /// dates, the instrument list and the tester flag.
        /// </summary>
        private readonly IReportsContext _reportsContext;

        #endregion

        #region Constructors

        public ReportsPositionsManager(
            ClientTradeProcessorBase clientTradeProcessor,
            IPositionService positionService,
            IReportsContext reportsContext,
            IReportsToolBarVm reportsToolBarVm)
        {
            PositionService      = positionService;
            ClientTradeProcessor = clientTradeProcessor;
            _reportsContext      = reportsContext;
            ReportsToolBarVm     = reportsToolBarVm;
        }

        #endregion

        #region Properties

        private IPositionService PositionService { get; set; }

        private ClientTradeProcessorBase ClientTradeProcessor { get; set; }

        /// <summary>
        ///     Open and closed similar positions.
        /// </summary>
        public List<ClientPosition> ReportPositions { get; private set; }

        /// <summary>
        /// Builds a new unfiltered copy of the history positions on each read, so callers may
        /// change the list without touching the processor.
        /// </summary>
        public List<ClientPosition> ReportPositionsAll
        {
            get
            {
                return _reportsContext.ReportsVm.ClientHistoryPositionProcessor.Positions.ToList();
            }
        }

        /// <summary>
        ///     ReportPositions that have an instrument
        /// </summary>
        public List<ClientPosition> CleanReportPositions { get; private set; }

        public IReportsToolBarVm ReportsToolBarVm { get; private set; }

        public IReportsContext ReportsContext
        {
            get
            {
                return _reportsContext;
            }
        }

        #endregion

        #region  Methods

        #region Instance

        /// <summary>
        /// Opening balance for the report period, set by InitPositions before the callback runs.
        /// </summary>
        internal decimal MergedBalance { get; private set; }

        private void GetBalance(
            IList<ClientPosition> positions,
            DateTime from,
            Action calculateMainData,
            bool isIpamm)
        {

            // IPAMM reports skip the balance request and continue synchronously with a zero
            // deposit.
            if (isIpamm)
            {
                InitPositions(0, calculateMainData);
                return;
            }

            var balanceTask = PositionService.GetBalance(from);
            // FromCurrentSynchronizationContext throws if the calling thread has no
            // synchronization context, so this must be called from a thread that has one, such as
            // the UI thread; the callback then runs back on that context.
            balanceTask.ContinueWith(
                GetBalanceCompletion,
                calculateMainData,
                System.Threading.CancellationToken.None,
                TaskContinuationOptions.OnlyOnRanToCompletion,
                TaskScheduler.FromCurrentSynchronizationContext());
            // A failed request is only logged; this continuation runs only when the task faults.
            balanceTask.ContinueWith(
                t => _logger.Error("Balance request failed: " + t.Exception),
                TaskContinuationOptions.OnlyOnFaulted);
        }

        private void GetBalanceCompletion(Task<decimal> task, object param)
        {
            InitPositions(task.Result, (Action)param);
        }

        private void InitPositions(decimal initialDeposit, Action calculateMainData)
        {
            // Later checks override the deposit in order: zero when the period starts at the first
            // money transfer, then the tester's balance, which wins if both apply.
            MergedBalance = initialDeposit;

            if (_reportsContext.ReportsVm.ReportsToolBarVm.From ==
                _reportsContext.ReportsVm.ClientHistoryPositionProcessor.FirstMoneyTransferDateTime)
            {
                MergedBalance = 0;
            }


            if (_reportsContext.IsTester)
            {
                MergedBalance = _reportsContext.ReportsVm.Balance;
            }

            var cli = ClientTradeProcessor.Current as ClientAccount;

            if (cli != null)
            {
                // Margins are computed from the raw deposit, not from the adjusted MergedBalance.
                SetMargin(CleanReportPositions, initialDeposit, cli);
            }

            calculateMainData.Invoke();
        }

        /// <summary>
        /// Walks the positions in close-time order with a running balance, so each position's
        /// leverage tier depends on the balance before its own profit. For example, a start of 1000
        /// with profits +200 and -50 looks up leverage at 1000, then 1200, then 1150.
        /// </summary>
        private void SetMargin(IEnumerable<ClientPosition> positions, decimal balance, ClientAccount account)
        {
            var prevBalance = balance;

            if (!positions.Any()) return;

            foreach (var pos in positions)
            {
                var instr    = _reportsContext.ReportsVm.InstrumentsVm.GetInstrumentVm(pos.InstrumentId);
                var levarage = GetLeverage(account, pos.DateClosed, prevBalance);

                // Positions whose instrument is not found keep their old margin but still add
                // their profit to the running balance.
                if (instr != null && instr.Model != null)
                {
                    pos.Margin = MarginCalculator.CalculateMargin(instr.Model.Quotes[pos.ExecutionRule.ToPriceType()], pos.Lots, levarage);
                }

                prevBalance += pos.Profit;
            }
        }



        /// <summary>
        /// Prefers the account type's balance-tiered leverage, holiday or normal; when that gives
        /// no value, falls back to the account's fixed Leverage or HolidayLeverage.
        /// </summary>
        private static long GetLeverage(ClientAccount account, DateTime date, decimal balance)
        {
            var            isHoliday = IsHoliday(account, date);

            int? accountLeverage =
                isHoliday
                    ? account.TradeAccountType.GetHolidayLeverage(balance)
                    : account.TradeAccountType.GetLeverage(balance);


            if (accountLeverage.HasValue)
                return accountLeverage.Value;

            if (!isHoliday)
            {
                return account.Leverage;
            }

            return account.HolidayLeverage;
        }

        /// <summary>
        /// Weekends count as holiday, as does Friday after HolidayStart and Monday before
        /// HolidayEnd; for example, a Friday close at 23:00 with HolidayStart at 22:00 is a
        /// holiday.
        /// </summary>
        private static bool IsHoliday(AccountBase account, DateTime date)
        {
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                case DayOfWeek.Saturday:
                    return true;
                case DayOfWeek.Friday:
                    return date.TimeOfDay > account.TradeAccountType.HolidayStart;
                case DayOfWeek.Monday:
                    return date.TimeOfDay < account.TradeAccountType.HolidayEnd;
                default:
                    return false;
            }
        }

        public void Update(DateTime from, Action calculateMainData, bool isIpamm)
        {
            // Without a context or report view model, nothing is updated and the callback is never
            // invoked.
            if (_reportsContext == null || _reportsContext.ReportsVm == null)
            {
                return;
            }

            // Step 1: Get positions from reports.
            ReportPositions =
                (new List<ClientPosition>(_reportsContext.ReportsVm.ClientHistoryPositionProcessor.Positions)).Where(p => p.ExecutionRule.IsMarket() && p.DateClosed >= from)
                                                                                                .OrderBy(p => p.DateClosed)
                                                                                                .ToList();

            // The order by close time is kept here, which SetMargin's running balance relies on.
            CleanReportPositions = new List<ClientPosition>(ReportPositions.Where(pos => pos.InstrumentId != Guid.Empty));


            // Calculate balance value for new time range:


            GetBalance(ReportPositions, from, calculateMainData, isIpamm);
        }

        /// <summary>
        /// Same as Update but reads positions from the given list instead of the history processor,
        /// and has no null check on the context.
        /// </summary>
        public void TestingReportsUpdate(DateTime from, Action calculateMainData, bool isIpamm, IList<ClientPosition> reportClientPositions)
        {
            // Step 1: Get positions from reports.
            ReportPositions =
                (new List<ClientPosition>(reportClientPositions)).Where(p => p.ExecutionRule.IsMarket() && p.DateClosed >= from)
                                                             .OrderBy(p => p.DateClosed)
                                                             .ToList();

            CleanReportPositions = new List<ClientPosition>(ReportPositions.Where(pos => pos.InstrumentId != Guid.Empty));


            // Calculate balance value for new time range:


            GetBalance(ReportPositions, from, calculateMainData, isIpamm);
        }
        #endregion

        #endregion
    }
}
