using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.TradeSystems;
using Model;
using Model.Client;
using Tests.GarsaVikModel;
using Xunit;
using static Tests.ViewModel.Tester.Terminal;

namespace Tests.ViewModel.Tester
{
    /// <summary>Buys a lot on a new bar, closes it Hold bars later, and buys again on the next.</summary>
    [TradeSystem("Holding")]
    public class HoldingTradeSystem : TradeSystem
    {
        private int bars, opened;
        private Guid? position;

        [Parameter("Hold", DefaultValue = 2)]
        public int Hold { get; set; }

        protected override void NewBar()
        {
            bars++;
            if (position == null)
            {
                position = Trade.Buy(Instrument.Id, 1m).Position.Id;
                opened = bars;
            }
            else if (bars - opened == Hold)
            {
                Trade.CloseMarketPosition(position.Value);
                position = null;
            }
        }
    }

    /// <summary>
    /// The tester's jobs as their view models run them, on the environments ProgramEnvironmentFactory
    /// makes: a back-test, a preview, an optimization, and the controller's stop, pause and resume.
    /// </summary>
    public class TesterRunTests
    {
        /// <summary>
        /// 09:58 and 09:59 are history; the bars from 10:00 open at 0, 10, 20, 40, 30, 20, 15 points
        /// above 1.1000, reach 5 above and below and close 2 above their open.
        /// </summary>
        private static Terminal Terminal()
        {
            return new Terminal().WithBars(new[] { new[] { 0, 5, -5, 2 }, new[] { 0, 5, -5, 2 } }
                .Concat(new[] { 0, 10, 20, 40, 30, 20, 15 }.Select(o => new[] { o, o + 5, o - 5, o + 2 })).ToArray());
        }

        /// <summary>As TestingEnvironmentVm.Start and OptimizationEnvironmentVm.Start do once the quotes are modelled.</summary>
        private static List<int> Run(IProgramEnvironment env, int hold, Tick[] quotes = null, int speed = 16)
        {
            var info = new TradeSystemInfo(Guid.NewGuid(), false, typeof(HoldingTradeSystem));
            info.Properties.Parameters.Single(p => p.Key == "Hold").Value = hold;
            Host.WithoutWpf(() => new ProgramFactory(null).CreateProgram(info, env.Chart.BarSeries, env.Chart, env.ProgramDataProvider, null,
                env.ExecutionController));
            return Start(env, speed, () => env.ExecutionController.Start(quotes ?? ((IModelledQuotes)env.Quotes).GetModelledTicks()));
        }

        private static List<int> Start(IProgramEnvironment env, int speed, Action start, Action<IExecutionController> during = null)
        {
            var statuses = new List<int>();
            var stopped = new ManualResetEventSlim();
            env.ExecutionController.Speed = speed;
            env.ExecutionController.StatusChanged += (sender, args) =>
            {
                statuses.Add((int)((IExecutionController)sender).Status);
                if (((IExecutionController)sender).Status == ExecutionStatus.Stopped)
                    stopped.Set();
            };
            start();
            during?.Invoke(env.ExecutionController);
            Assert.True(stopped.Wait(30000));
            return statuses;
        }

        /// <summary>As numbers: the enum's aliases (Running, Finished) print and compare apart under Mono's xunit.</summary>
        private static int[] Statuses(params ExecutionStatus[] statuses) => statuses.Select(s => (int)s).ToArray();

        private static IProgramEnvironment Modelled(IProgramEnvironment env)
        {
            env.Quotes.Subscribe(new[] { env.InstrumentId }).Wait();
            return env;
        }

        [Fact]
        public void BackTestOpensAndClosesAtTheModelledPricesAndReportsTheFiguresWorkedByHand()
        {
            var env = Modelled(Terminal().Environment());
            ulong ticks = 0;
            env.EventManager.Subscribe<TicksTestedEvent>(env.InstrumentId, e => ticks = e.logInstance);
            var statuses = Run(env, 2);

            // Bought at the 10:01 open's ask 1.1012, sold at the 10:03 open's bid 1.1040: +28 points
            // of a lot at 10 USD = +280. Bought at 10:04's ask 1.1032, sold at 10:06's bid 1.1015:
            // -17 points = -170. 10000 + 280 - 170 = 10110.
            var records = env.HistoryPositionProcessor.HistoryRecords.OfType<ClientPosition>().ToList();
            Assert.Equal(new[] { P(12), P(32) }, records.Select(r => r.OpenPrice));
            Assert.Equal(new[] { P(40), P(15) }, records.Select(r => r.ClosePrice.Value));
            Assert.Equal(10110m, env.TradeProcessor.Current.Balance);
            Assert.Equal(Statuses(ExecutionStatus.Started, ExecutionStatus.Stopped), statuses);
            Assert.Equal(28ul, ticks); // 7 bars of 4 ticks
            Assert.Equal(Monday.AddMinutes(7), env.ProgramDataProvider.TimeProvider.GetServerTime());

            // Net 110 = 280 - 170; profit factor 280 / 170; the drawdown from 10280 to 10110 is 170.
            var report = new MathReportProcessor().CreateMathReport(records, 10000m, false);
            Assert.Equal(110m, report.NetProfit);
            Assert.Equal(280m, report.TotalProfit);
            Assert.Equal(-170m, report.TotalLoss);
            Assert.Equal(2, report.CountOfAllTrades);
            Assert.Equal(280m / 170m, report.Profitability);
            Assert.Equal(170m, report.MaximumDrawdown);
            Assert.Equal(28m, report.AverageProfitabilityTradeByPips);
            Assert.Equal(-17m, report.AverageLosingTradeByPips);
        }

        [Fact]
        public void PreviewAfterTheStartAndPriceSideChangeShowsTheAskHistoryBeforeTheNewStart()
        {
            var terminal = Terminal();
            ProgramEnvironmentFactory.CreatePreviewEnvironment(terminal.InstrumentId, Period.M1, Monday, Monday, terminal, null, terminal, null, null, null, false).Dispose();
            var env = ProgramEnvironmentFactory.CreatePreviewEnvironment(terminal.InstrumentId, Period.M1, Monday.AddMinutes(3), Monday.AddMinutes(3), terminal, null,
                terminal, null, null, null, true);

            // 09:58 to 10:02; the last closes at 22 points, its ask 3 points above.
            Assert.True(SpinWait.SpinUntil(() => env.BarSeries.Range.Length == 5, 10000));
            Assert.Equal(PriceType.Ask, env.Chart.PriceType);
            Assert.Equal(P(25), env.BarSeries[env.BarSeries.Range.To].Close, 9);
        }

        [Fact]
        public void OptimizationRunsEachParameterValueOnTheQuotesModelledOnce()
        {
            // As OptimizationEnvironmentVm, at its speed of 1024 (no pause between ticks): the first
            // environment models the quotes, each next one subscribes again and starts on the same
            // quotes; a result is the sum of the run's deals. Two rounds give the same results.
            var terminal = Terminal();
            var first = Modelled(terminal.Environment(mode: ExecutionMode.Optimization));
            var quotes = ((IModelledQuotes)first.Quotes).GetModelledTicks();
            var results = new List<decimal>();
            foreach (var hold in new[] { 2, 3, 2, 3 })
            {
                var env = results.Count == 0 ? first : Modelled(terminal.Environment(mode: ExecutionMode.Optimization));
                Run(env, hold, quotes, 1024);
                results.Add(env.HistoryPositionProcessor.HistoryRecords.Sum(r => r.Profit));
                env.Dispose();
            }

            // Holding 3 bars: bought at 1.1012, sold at the 10:04 open's bid 1.1030, +18 points;
            // the next buy stays open.
            Assert.Equal(new[] { 110m, 180m, 110m, 180m }, results);
        }

        [Fact]
        public void StopEndsTheRunBeforeItsEnd()
        {
            var env = Modelled(Terminal().Environment());
            var statuses = Start(env, 4, env.ExecutionController.Start, controller =>
            {
                Assert.True(SpinWait.SpinUntil(() => env.ProgramDataProvider.TimeProvider.GetServerTime() > Monday, 10000));
                controller.Stop();
            });

            Assert.Equal(Statuses(ExecutionStatus.Started, ExecutionStatus.Stopped), statuses);
            Assert.True(env.ProgramDataProvider.TimeProvider.GetServerTime() < Monday.AddMinutes(2));
        }

        [Fact]
        public void PauseHoldsTheClockUntilResume()
        {
            var env = Modelled(Terminal().Environment());
            DateTime paused = default(DateTime);
            var statuses = Start(env, 64, env.ExecutionController.Start, controller =>
            {
                controller.Pause();
                paused = env.ProgramDataProvider.TimeProvider.GetServerTime();
                Thread.Sleep(300);
                Assert.Equal(paused, env.ProgramDataProvider.TimeProvider.GetServerTime());
                Assert.Equal(ExecutionStatus.Paused, controller.Status);
                controller.Resume();
            });

            Assert.Equal(Statuses(ExecutionStatus.Started, ExecutionStatus.Paused, ExecutionStatus.Started, ExecutionStatus.Stopped), statuses);
            Assert.Equal(Monday.AddMinutes(7), env.ProgramDataProvider.TimeProvider.GetServerTime());
        }
    }
}
