using System;
using System.Collections.Generic;
using System.Linq;
using Model;

namespace GarsaVik.Client.ViewModel.Reports.Profitability
{
    /// <summary>
    /// One bar of the profitability chart: its place on the holding-time axis and its group.
    /// </summary>
    public sealed class ProfitabilityBarItem
    {
        public double Argument { get; set; }

        public ProfitabilityGroupInfo Data { get; set; }
    }

    /// <summary>
    /// The deals of one bar: their result (the height of the bar), holding times and the
    /// largest, average and smallest results, also as fractions of the initial deposit.
    /// </summary>
    public sealed class ProfitabilityGroupInfo
    {
        public decimal Value { get; set; }

        public TimeSpan? TimeMin { get; set; }

        public TimeSpan? TimeMax { get; set; }

        public int DealsCount { get; set; }

        public decimal MaxProfit { get; set; }

        public decimal MaxProfitPercent { get; set; }

        public decimal AverageProfit { get; set; }

        public decimal AverageProfitPercent { get; set; }

        public decimal MinProfit { get; set; }

        public decimal MinProfitPercent { get; set; }
    }

    /// <summary>
    /// The bar width and the axis ranges, steps and precisions of the profitability chart.
    /// </summary>
    public sealed class ProfitabilityChartSettings
    {
        public double BarWidth { get; set; }

        public double BarsGridAxisXMin { get; set; }

        public double BarsGridAxisXMax { get; set; }

        public double BarsGridAxisXSpacing { get; set; }

        public double BarsGridAxisXPrecision { get; set; }

        public double BarsGridAxisYMin { get; set; }

        public double BarsGridAxisYMax { get; set; }

        public double BarsGridAxisYSpacing { get; set; }

        public double BarsGridAxisYPrecision { get; set; }
    }

    /// <summary>
    /// Splits the closed positions by how long they were held into at most ten bars of whole hours,
    /// and in each bar the gaining deals from the losing ones.
    /// </summary>
    public static class ProfitabilityCalculator
    {
        private const int MaxBars = 10;

        public static void SplitByProfitability<T>(ICollection<T> positions, decimal initialDeposit, out IList<ProfitabilityBarItem> positive,
            out IList<ProfitabilityBarItem> negative, out ProfitabilityChartSettings settings) where T : IOrder
        {
            positive = new List<ProfitabilityBarItem>();
            negative = new List<ProfitabilityBarItem>();

            var held = positions.Select(p => new { Position = p, Time = p.DateClosed - p.DateCreated }).ToList();
            var maxHours = held.Count == 0 ? 0 : held.Max(h => h.Time.TotalHours);
            var barWidth = Math.Max(1, (int)Math.Ceiling(maxHours / MaxBars));
            var bars = 0;

            foreach (var bin in held.GroupBy(h => (int)(Math.Max(0, h.Time.TotalHours) / barWidth)).OrderBy(g => g.Key))
            {
                bars = bin.Key + 1;
                var argument = bin.Key * barWidth + barWidth / 2.0;
                var gaining = bin.Where(h => h.Position.Profit >= 0).ToList();
                var losing = bin.Where(h => h.Position.Profit < 0).ToList();
                if (gaining.Count > 0)
                    positive.Add(Bar(argument, gaining.Select(h => Tuple.Create(h.Position.Profit, h.Time)).ToList(), initialDeposit));
                if (losing.Count > 0)
                    negative.Add(Bar(argument, losing.Select(h => Tuple.Create(h.Position.Profit, h.Time)).ToList(), initialDeposit));
            }

            var yMax = positive.Count == 0 ? 0 : (double)positive.Max(b => b.Data.Value);
            var yMin = negative.Count == 0 ? 0 : (double)negative.Min(b => b.Data.Value);
            settings = new ProfitabilityChartSettings
            {
                BarWidth = barWidth,
                BarsGridAxisXMin = 0,
                BarsGridAxisXMax = bars * barWidth,
                BarsGridAxisXSpacing = barWidth,
                BarsGridAxisXPrecision = 0,
                BarsGridAxisYMin = yMin,
                BarsGridAxisYMax = yMax,
                BarsGridAxisYSpacing = yMax > yMin ? (yMax - yMin) / 5 : 1,
                BarsGridAxisYPrecision = 2
            };
        }

        private static ProfitabilityBarItem Bar(double argument, IList<Tuple<decimal, TimeSpan>> deals, decimal initialDeposit)
        {
            Func<decimal, decimal> share = value => initialDeposit == 0 ? 0 : value / initialDeposit;
            var max = deals.Max(d => d.Item1);
            var min = deals.Min(d => d.Item1);
            var average = deals.Average(d => d.Item1);
            return new ProfitabilityBarItem
            {
                Argument = argument,
                Data = new ProfitabilityGroupInfo
                {
                    Value = deals.Sum(d => d.Item1),
                    DealsCount = deals.Count,
                    TimeMin = deals.Min(d => d.Item2),
                    TimeMax = deals.Max(d => d.Item2),
                    MaxProfit = max,
                    MaxProfitPercent = share(max),
                    AverageProfit = average,
                    AverageProfitPercent = share(average),
                    MinProfit = min,
                    MinProfitPercent = share(min)
                }
            };
        }
    }
}
