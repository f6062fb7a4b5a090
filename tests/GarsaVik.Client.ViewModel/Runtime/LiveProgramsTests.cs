using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.TradeSystems;
using Microsoft.CSharp;
using Model.Client;
using Tests.GarsaVikModel;
using Xunit;

namespace Tests.ViewModel
{
    /// <summary>Programs on the terminal's live charts: the live programs manager, program management's environment, the trading of programs.</summary>
    public class LiveProgramsTests
    {
        /// <summary>The template of a new trade system (011 ProgrammingExplorerViewModel), named Probe, that buys on its first quote.</summary>
        private const string TradeSystemSource = @"using System;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.TradeSystems
{
    [TradeSystem(""Probe"")]
    public class Probe : TradeSystem
    {
        // Simple parameter example
        [Parameter(""Some comment"", DefaultValue = ""Hello, world!"")]
        public string CommentText { get; set; }

        protected override void Init()
        {
            // Event occurs once at the start of the strategy
            Print(""Starting TS on account: {0}, comment: {1}"", this.Account.Number, CommentText);
        }        

        protected override void NewQuote()
        {
            Trade.Buy(Instrument.Id, 0.1);
        }
        
        protected override void PositionChanged(IPosition position, ModificationType type)
        {
            // Event occurs on every change of the positions
            if (type==ModificationType.Closed)
            {
                Print(""Position {0} was closed at price {1}"", position.Number, position.ClosePrice);
            }
        }
    }
}";

        private static readonly DateTime Ten = new DateTime(2024, 3, 4, 10, 0, 0);
        /// <summary>
        /// The provider that the host hands the programs manager, on which it makes the indicators of
        /// the trade charts (their infos hold a WPF image, so a program that runs under Mono stands in):
        /// its instruments come through the builder tree, its series from the factory the host hands
        /// it, and every live quote runs the program at once.
        /// </summary>
        [Fact]
        public void ProgramOnTheHostsProviderRunsOnEveryQuoteOfALiveSeries()
        {
            var terminal = new Terminal();
            terminal.Bars.Answer = Task.FromResult<IList<Bar>>(Enumerable.Range(0, 3)
                .Select(i => new Bar(Ten.AddMinutes(i), 1.1, 1.1 + i * 0.001, 1.2, 1.0, 5)).ToList());
            var series = terminal.Provider.BarSeriesFactory.Create(terminal.EurUsd.Id, Period.M1, PriceType.Bid);
            var controller = new LiveExecutionController(terminal.Events);
            ProbeTradeSystem probe = null;
            Host.WithoutWpf(() => probe = (ProbeTradeSystem)new ProgramFactory(null)
                .CreateProgram(new TradeSystemInfo(Guid.NewGuid(), false, typeof(ProbeTradeSystem)), series, null, terminal.Provider, null, controller));
            controller.Start();
            int first = TimeConverter.DateTimeToIndex(Ten, Period.M1);
            series.PrepareRange(new IndexRange(first, first + 2));

            terminal.Tick(Ten.AddMinutes(2).AddSeconds(5), 1.103);
            terminal.Tick(Ten.AddMinutes(3).AddSeconds(5), 1.104);
            Assert.Equal(new[] { "Init 2", "Quote", "Quote", "Bar" }, probe.Calls);
            // The closes of the two bars before the new one, the second moved by the quote: (1.101 + 1.103) / 2
            Assert.Equal(1.102, probe.Average, 9);
        }

        [Fact]
        public void TradeSystemFromTheTemplateTradesWithItsIdAndPrintsIntoTheSystemLog()
        {
            var terminal = new Terminal();
            // Compiled as ProgramCompiler compiles it: its own Compile does not load under Mono, as it
            // makes the indicators' infos, which hold a WPF image.
            var parameters = new CompilerParameters { OutputAssembly = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dll") };
            parameters.ReferencedAssemblies.AddRange(new[] { "System.dll", "System.Core.dll", typeof(TradeSystem).Assembly.Location, typeof(Model.IOrder).Assembly.Location });
            CompilerResults compiled;
            using (var compiler = new CSharpCodeProvider())
                compiled = compiler.CompileAssemblyFromSource(parameters, TradeSystemSource);
            Assert.Empty(compiled.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).Select(e => e.ErrorText));
            var info = new TradeSystemInfo(Guid.NewGuid(), false, compiled.CompiledAssembly.GetType("GarsaVik.TradeSystems.Probe"));

            // As program management's trade system (TradeSystemExVm) makes and starts it.
            var environment = ProgramEnvironmentFactory.CreateLiveEnvironment(terminal.EurUsd.Id, Period.M1, terminal.Events, terminal.Instruments, terminal.TradeProcessor,
                terminal.History, terminal.BarSeriesFactory, terminal.Log, terminal.ChartsManager, null, null, null);
            Host.WithoutWpf(() => new ProgramFactory(null).CreateProgram(info, environment.BarSeries, environment.Chart, environment.ProgramDataProvider,
                null, environment.ExecutionController));
            environment.ExecutionController.Start();
            var changes = new List<PositionUpdatedEvent>();
            terminal.Events.Subscribe<PositionUpdatedEvent>(terminal.Account.Id, changes.Add);
            terminal.Tick(Ten, 1.1);

            var position = changes.Single().Position;
            Assert.Equal(info.Id, position.StrategyId);
            // Among the trade system's open positions from then on.
            Assert.Equal(position.Id, environment.ProgramDataProvider.TradeProvider.GetActivePositions(true).Single().Id);
            Assert.Equal(new object[] { 0.1m, 1.1002, PositionState.Opened }, new object[] { position.Lots, position.OpenPrice, position.State });
            Assert.Contains(terminal.Log.Entries, e => e.Message.Contains("Starting TS on account: 1001, comment: Hello, world!"));
        }

        [Fact]
        public void PositionListsFilterByMagicNumberAndByTheTradeSystemAndFailuresCarryTheServersCode()
        {
            var terminal = new Terminal();
            var trade = terminal.Provider.TradeProvider;
            var mine = Guid.NewGuid();
            ((GarsaVik.Model.Client.Development.ProgramManagement.Trade.ITradeProvider)trade).StrategyId = mine;
            terminal.Position(false, 7, mine);
            terminal.Position(false, 8, Guid.NewGuid());
            terminal.Position(false, null, null);
            var pending = terminal.Position(true, 7, mine);

            Assert.Equal(3, trade.GetActivePositions().Length);
            Assert.Single(trade.GetActivePositions(7));
            Assert.Single(trade.GetActivePositions(true));
            Assert.Equal(pending.Id, trade.GetPendingPositions(7, true).Single().Id);
            Assert.Empty(trade.GetPendingPositions(8));

            terminal.Market.Failure = new ServerException("refused", ServerErrorCode.NoMoney, null);
            var result = trade.Buy(terminal.EurUsd.Id, 1m);
            Assert.False(result.IsSuccessful);
            Assert.Equal(ServerErrorCode.NoMoney, result.Error);
        }

        [Fact]
        public void LiveControllerIsSuspendedOnlyWhileStartedAndNothingRestartsItOnceStopped()
        {
            var events = new Model.DomainEventService();
            var controller = new LiveExecutionController(events);
            var lost = new AccountLoggedOutEvent(Guid.NewGuid());
            controller.Start();
            controller.Pause();
            events.Publish(lost);
            Assert.Equal(ExecutionStatus.Paused, controller.Status);
            controller.Resume();
            events.Publish(lost);
            Assert.Equal(ExecutionStatus.Suspended, controller.Status);
            controller.Resume();
            Assert.Equal(ExecutionStatus.Started, controller.Status);

            controller.Stop();
            controller.Resume();
            controller.Start();
            Assert.Equal(ExecutionStatus.Stopped, controller.Status);
        }
    }
}
