using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using GarsaVik.Model.Reports;
using GarsaVik.Model.Trade;

namespace Model.Client
{
    /// <summary>
    /// The math report processor: the figures of the account's report and of the tester's report
    /// from the closed positions, in the order they closed, and the initial deposit. A position
    /// counts with its result less the commission and the swap and with the lots it was opened
    /// with. The expectation of the deals (their average result) and the risk of the trading (how
    /// much of the initial balance the worst fall of the results took: up to 10, 25, 40 or 60 per
    /// cent, or more; a negative expectation makes the risk at least high) serve the trade systems
    /// and the optimizer too.
    /// </summary>
    [Export(typeof(IMathReportProcessor))]
    public sealed class MathReportProcessor : IMathReportProcessor, IOrderAnalyzer
    {
        /// <summary>
        /// The deposit the reports measure a managed-investment account against (its profitability
        /// chart too): such an account is given no deposit of its own.
        /// </summary>
        private const decimal IpammInitialDeposit = 10000;

        public MathReport CreateMathReport(IList<ClientPosition> positions, decimal initialDeposit, bool isIpamm)
        {
            var deals = positions.Select(p =>
            {
                var deal = p.Copy();
                deal.Profit = p.Total;
                deal.Lots = p.FullLots;
                return deal;
            }).ToList();
            return Analyze(deals, isIpamm ? IpammInitialDeposit : initialDeposit, true);
        }

        /// <summary>
        /// The first column of the report (the results, the drawdown, the profitability and the
        /// risk) from the orders' results and the amount they started from; the second (the
        /// winning and losing deals, their series and spread) only when detailed.
        /// </summary>
        public MathReport Analyze<TOrder>(IList<TOrder> orders, decimal amount, bool detailed = false) where TOrder : IOrder
        {
            var deals = orders.OrderBy(o => o.DateClosed).Cast<IOrder>().ToList();
            var wins = deals.Where(d => d.Profit > 0).ToList();
            var losses = deals.Where(d => d.Profit < 0).ToList();
            var report = new MathReport
            {
                InitialDeposit = amount,
                NetProfit = deals.Sum(d => d.Profit),
                TotalProfit = wins.Sum(d => d.Profit),
                TotalLoss = losses.Sum(d => d.Profit),
                CountOfAllTrades = deals.Count,
                AverageVolumeOrder = deals.Select(d => d.Lots).DefaultIfEmpty().Average()
            };
            // The profit factor, as the optimizer counts it: without losses, the gross profit.
            report.Profitability = report.TotalLoss == 0 ? report.TotalProfit : Math.Abs(report.TotalProfit / report.TotalLoss);

            // A drawdown runs from the last high of the balance to the deal that makes a new one.
            decimal balance = amount, high = amount;
            var highDate = deals.Select(d => d.DateClosed).FirstOrDefault();
            var falling = false;
            foreach (var deal in deals)
            {
                balance += deal.Profit;
                if (falling || balance <= high)
                    report.MaximumDrawdownPeriod = TimeSpan.FromTicks(Math.Max(report.MaximumDrawdownPeriod.Ticks, (deal.DateClosed - highDate).Ticks));
                falling = balance <= high;
                if (falling)
                {
                    report.MaximumDrawdown = Math.Max(report.MaximumDrawdown, high - balance);
                }
                else
                {
                    high = balance;
                    highDate = deal.DateClosed;
                }
            }

            var expectation = CalculateExpectation(deals);
            report.RiskAssessment = AssessRisk(deals, expectation, amount);
            if (!detailed)
                return report;

            var longs = deals.Where(d => d.ExecutionRule.IsBuy()).ToList();
            var shorts = deals.Where(d => !d.ExecutionRule.IsBuy()).ToList();
            report.CountOfProfitabilityTrades = wins.Count;
            report.CountOfLosingTrades = losses.Count;
            report.CountOfProfitabilityTradesPercent = Share(wins.Count, deals.Count).ToString("0%");
            report.CountOfLosingTradesPercent = Share(losses.Count, deals.Count).ToString("0%");
            report.LongProfitabilityPosition = longs.Count(d => d.Profit > 0);
            report.LongLosingPosition = longs.Count(d => d.Profit < 0);
            report.LongProfitabilityPositionPercent = Share(report.LongProfitabilityPosition, longs.Count);
            report.LongLosingPositionPercent = Share(report.LongLosingPosition, longs.Count);
            report.ShortProfitabilityPosition = shorts.Count(d => d.Profit > 0);
            report.ShortLosingPosition = shorts.Count(d => d.Profit < 0);
            report.ShortProfitabilityPositionPercent = Share(report.ShortProfitabilityPosition, shorts.Count);
            report.ShortLosingPositionPercent = Share(report.ShortLosingPosition, shorts.Count);

            // The biggest deals in per cent of the initial deposit.
            report.TheBiggestProfitabilityDeal = wins.Select(d => d.Profit).DefaultIfEmpty().Max();
            report.TheBiggestLosingDeal = losses.Select(d => d.Profit).DefaultIfEmpty().Min();
            report.TheBiggestProfitabilityDealPercent = amount == 0 ? 0 : report.TheBiggestProfitabilityDeal / amount * 100;
            report.TheBiggestLosingDealPercent = amount == 0 ? 0 : report.TheBiggestLosingDeal / amount * 100;
            report.AverageProfitabilityTradeByDepositCurrency = wins.Select(d => d.Profit).DefaultIfEmpty().Average();
            report.AverageLosingTradeByDepositCurrency = losses.Select(d => d.Profit).DefaultIfEmpty().Average();
            report.AverageProfitabilityTradeByPips = (decimal)wins.Select(d => d.Pips).DefaultIfEmpty().Average();
            report.AverageLosingTradeByPips = (decimal)losses.Select(d => d.Pips).DefaultIfEmpty().Average();

            Series(deals, 1, out var count, out var duration);
            report.MaximumProfitabilityUninterruptedTrades = count;
            report.DurationProfitabilitySeries = duration;
            Series(deals, -1, out count, out duration);
            report.MaximumLosingUninterruptedTrades = count;
            report.DurationLosingSeries = duration;
            report.AverageTimeHoldProfitabilityPosition = TimeSpan.FromTicks((long)wins.Select(d => (d.DateClosed - d.DateCreated).Ticks).DefaultIfEmpty().Average());
            report.AverageTimeHoldLosingPosition = TimeSpan.FromTicks((long)losses.Select(d => (d.DateClosed - d.DateCreated).Ticks).DefaultIfEmpty().Average());

            report.Expectation = expectation;
            report.PositiveVariance = Variance(wins, amount);
            report.NegativeVariance = Variance(losses, amount);
            // The mean result over its standard deviation; none when the results do not spread.
            var results = deals.Select(d => (double)d.Profit).ToList();
            var deviation = Math.Sqrt(Variance(results));
            report.SharpeRatio = deviation == 0 ? double.NaN : results.Average() / deviation;
            // The share of the deals whose result was foreseen right, that is, that won.
            report.EstimationAccuracy = (double)Share(wins.Count, deals.Count);
            return report;
        }

        public static decimal CalculateExpectation(IEnumerable<IOrder> deals)
        {
            var list = deals.ToList();
            return list.Count == 0 ? 0 : list.Average(d => d.Profit);
        }

        public static RiskValue AssessRisk(IEnumerable<IOrder> deals, decimal expectation, decimal initialBalance)
        {
            var list = deals.OrderBy(d => d.DateClosed).ToList();
            if (list.Count == 0 || initialBalance <= 0)
                return RiskValue.WithoutCalculation;

            decimal result = 0, peak = 0, fall = 0;
            foreach (var deal in list)
            {
                result += deal.Profit;
                peak = System.Math.Max(peak, result);
                fall = System.Math.Max(fall, peak - result);
            }

            var loss = fall / initialBalance * 100;
            var risk = loss <= 10 ? RiskValue.VeryLow
                : loss <= 25 ? RiskValue.Low
                : loss <= 40 ? RiskValue.Average
                : loss <= 60 ? RiskValue.High
                : RiskValue.VeryHigh;
            return expectation < 0 && risk < RiskValue.High ? RiskValue.High : risk;
        }

        private static decimal Share(int part, int whole)
        {
            return whole == 0 ? 0 : (decimal)part / whole;
        }

        /// <summary>
        /// The longest run of deals of the sign (the first of the longest) and the time from its
        /// first opening to its last closing.
        /// </summary>
        private static void Series(IList<IOrder> deals, int sign, out int count, out TimeSpan duration)
        {
            count = 0;
            duration = TimeSpan.Zero;
            for (int i = 0, start = 0; i < deals.Count; i++)
            {
                if (Math.Sign(deals[i].Profit) != sign)
                {
                    start = i + 1;
                    continue;
                }

                if (i - start + 1 > count)
                {
                    count = i - start + 1;
                    duration = deals[i].DateClosed - deals[start].DateCreated;
                }
            }
        }

        /// <summary>
        /// The variance of the deals' results in per cent of the initial deposit.
        /// </summary>
        private static double Variance(IList<IOrder> deals, decimal amount)
        {
            return amount == 0 ? 0 : Variance(deals.Select(d => (double)(d.Profit / amount * 100)).ToList());
        }

        /// <summary>
        /// The mean square of the values' distances from their mean; none for no values.
        /// </summary>
        private static double Variance(IList<double> values)
        {
            if (values.Count == 0)
                return 0;
            var mean = values.Average();
            return values.Average(v => (v - mean) * (v - mean));
        }
    }
}
