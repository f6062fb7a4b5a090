using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Client.Contracts;
using Client.UIX;
using Client.View;
using GarsaVik.Client.Contracts.HistoryTrading;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Client.ViewModel.Testing.OrderManagement;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Development.Testing;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Xunit;

namespace Tests.ClientLoader
{
    /// <summary>
    /// The order windows' management of the trade and programming workspaces and of the tester
    /// (part 008). WPF does not run here: the windows a call opens are recorded, not shown.
    /// </summary>
    public class OrderWindowsTests
    {
        /// <summary>The trade workspace's order management, recording the windows it opens.</summary>
        private sealed class RecordedWindows : WindowOrderManagement
        {
            public readonly List<object[]> Opened = new List<object[]>();

            public RecordedWindows(Trading trading) : base(trading.Events, null, null)
            {
                ClientTradeProcessor = trading.Processor;
                InstrumentsVm = trading.Instruments;
                TradeVm = trading.TradeVm;
            }

            protected override void OpenOrder(InstrumentVm instrument, DirectionClient? pendingType, double pendingPrice) =>
                Opened.Add(new object[] { "open", instrument, pendingType, pendingPrice });

            protected override void ClosePosition(ActivePositionViewModel position) => Opened.Add(new object[] { "close", position });

            protected override void ModifyPendingOrder(ClientPosition position, InstrumentVm instrument) =>
                Opened.Add(new object[] { "modify", position, instrument });
        }

        private sealed class Controller : IExecutionController
        {
            private ExecutionStatus status;

            public ExecutionStatus Status
            {
                get => status;
                set { status = value; StatusChanged?.Invoke(this, EventArgs.Empty); }
            }

            public int Speed { get; set; }
            public event EventHandler StatusChanged;
            public void Start() => throw new NotSupportedException();
            public void Start(Tick[] quotes) => throw new NotSupportedException();
            public void Stop() => throw new NotSupportedException();
            public void Pause() => throw new NotSupportedException();
            public void Resume() => throw new NotSupportedException();
        }

        /// <summary>
        /// A trade account with an open position and a pending order on EURUSD, the trade processor,
        /// the instruments and the trade view model as the MEF host makes them, before the login and
        /// before the instruments arrive.
        /// </summary>
        private sealed class Trading
        {
            public readonly DomainEventService Events = new DomainEventService();
            public readonly InstrumentList Model = new InstrumentList("EURUSD", "GBPUSD");
            public readonly ClientTradeService Processor;
            public readonly InstrumentsVm Instruments;
            public readonly FactoryTradeVm Factory;
            public readonly TradeVm TradeVm;
            public readonly TradeAccount Account;
            public readonly ClientPosition Open, Pending;

            public Trading()
            {
                Processor = new ClientTradeService(Events, new LoginService(), null, new NoRepositories());
                Instruments = new InstrumentsVm(new InstrumentList(), Events, new FactoryMarketVm(Events));
                Factory = new FactoryTradeVm(Events, Processor, Instruments);
                TradeVm = new TradeVm(Processor.Current, Events, Factory, Processor, null);
                var eur = Model.TestPartition[0].Id;
                Open = Position(eur, ExecutionRule.Buy);
                Pending = Position(eur, ExecutionRule.BuyLimit);
                var accountId = Guid.NewGuid();
                var type = new TradeAccountType(accountId, 100m, 0.01m, 0.01m, 0, 0, 0, 0, 0, true, TimeSpan.Zero, TimeSpan.Zero,
                    new List<MultiStageLeverage>(), new List<MultiStageLeverage>(), 0, 0, 2);
                Account = new ClientAccount(accountId, "1001", default(AccountCategory), type, 100, 50, null, 1000m, new[] { Open, Pending },
                    new List<InstrumentTradeConditions>(), Events, null, null, null, null, null, null, false);
            }

            /// <summary>The login service reports the account; the instruments arrive.</summary>
            public void LogIn()
            {
                Events.Publish(Account.Id, new AccountLoggedInNotification(Account, false));
                Events.Publish(new InstrumentsAddedEvent(Model.TestPartition.ToArray()));
            }

            private static ClientPosition Position(Guid instrumentId, ExecutionRule rule)
            {
                var id = Guid.NewGuid();
                var order = new PositionOrder(Guid.NewGuid(), id, rule, DateTime.UtcNow, 1m, 1.1, null, 0, null, null, null,
                    null, null, null, default(OrderState), null, default(OrderCloseReason), default(TradeServerErrorCode), null, null);
                return new ClientPosition(id, 1, Guid.Empty, instrumentId, null, 0m, 0m, new[] { order }, 0m, null);
            }
        }

        [Fact]
        public void EachCallOpensTheOrderWindowItSelects()
        {
            var trading = new Trading();
            var windows = new RecordedWindows(trading);
            trading.LogIn();
            var eur = trading.Instruments.GetInstrumentVm(trading.Model.TestPartition[0].Id);
            var gbp = trading.Instruments.GetInstrumentVm(trading.Model.TestPartition[1].Id);

            // A new order: of the instrument given (the market watch, the active chart), else of the
            // first one; a pending order of the type and at the price under the chart's mouse.
            windows.OpenNewOrderWindow(gbp.Id);
            windows.OpenNewOrderWindow(null);
            windows.OpenNewOrderWindow(eur.Id, new object[] { DirectionClient.SellStop, 1.25 });
            // A row of the positions: the close window of an open position, the modification of a
            // pending order; a position no longer shown opens nothing.
            var open = trading.TradeVm.ActivePositions.Single(p => p.IsActive);
            windows.OpenPositionWindow(trading.Open.Id);
            windows.OpenPositionWindow(Guid.NewGuid());
            windows.OpenPendingOrderWindow(trading.Pending);

            Assert.Equal(5, windows.Opened.Count);
            Assert.Equal(new object[] { "open", gbp, null, 0.0 }, windows.Opened[0]);
            Assert.Equal(new object[] { "open", null, null, 0.0 }, windows.Opened[1]);
            Assert.Equal(new object[] { "open", eur, DirectionClient.SellStop, 1.25 }, windows.Opened[2]);
            Assert.Equal(new object[] { "close", open }, windows.Opened[3]);
            Assert.Equal(new object[] { "modify", trading.Pending, eur }, windows.Opened[4]);
        }

        [Fact]
        public void TradeCommandsRunWhileATradeAccountIsLoggedIn()
        {
            var trading = new Trading();
            var windows = new RecordedWindows(trading);
            var changes = new List<string>();
            windows.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);
            Assert.False(windows.CanExecuteTradeCommand);

            trading.LogIn();
            Assert.True(windows.CanExecuteTradeCommand);
            trading.Events.Publish(new AccountLoggedOutEvent(trading.Account.Id));
            Assert.Equal(new[] { "CanExecuteTradeCommand", "CanExecuteTradeCommand" }, changes);

            windows.Dispose();
            trading.Events.Publish(new AccountLoggedOutEvent(trading.Account.Id));
            Assert.Equal(2, changes.Count);
        }

        [Fact]
        public void TheTesterRunGetsOrderWindowsThatTradeWhileTheRunGoesOn()
        {
            var trading = new Trading();
            trading.LogIn();
            var tradeVm = new TesterTradeVm(trading.Account, trading.Events, trading.Factory);
            tradeVm.SelectedPosition = trading.TradeVm.ActivePositions.First();
            var controller = new Controller { Status = ExecutionStatus.Started };

            var windows = new TesterWindowOrderFactory(null).Create(trading.Events, trading.Instruments, null, trading.Processor, null, tradeVm, null,
                PositionTradeFilter.Buy, controller, null);
            var changes = new List<string>();
            windows.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);
            // The run's positions open the windows of its order management.
            Assert.True(tradeVm.DefaultPositionCommand.CanExecute(null));

            controller.Status = ExecutionStatus.Paused;
            Assert.False(tradeVm.DefaultPositionCommand.CanExecute(null));
            controller.Status = ExecutionStatus.Started;
            Assert.True(windows.CanExecuteTradeCommand);
            controller.Status = ExecutionStatus.Stopped;
            Assert.False(windows.CanExecuteTradeCommand);
            Assert.Equal(3, changes.Count);

            windows.Dispose();
            controller.Status = ExecutionStatus.Started;
            Assert.Equal(3, changes.Count);
        }

        /// <summary>The imports of the main window's host and of the tester.</summary>
        private sealed class Importer
        {
            [Import] public IWindowOrderManagement WindowOrderManagement { get; set; }
            [Import] public FileConverterClientScope RealWindowOrderManagement { get; set; }
            [Import(AllowDefault = true)] public ITesterWindowOrderFactory TesterWindowOrderFactory { get; set; }
        }

        [Fact]
        public void TheStartComposesOneOrderManagementPerContract()
        {
            var trading = new Trading();
            var trade = new WindowOrderManagement(trading.Events, null, null);
            var programming = new ManagementWindowOrderManagement(trading.Events, null, null, null);
            var tester = new TesterWindowOrderFactory(null);
            var importer = new Importer();
            var batch = new CompositionBatch();
            foreach (var part in new object[] { trade, programming, tester, importer, trading.Processor, trading.Instruments, trading.TradeVm })
                batch.AddPart(AttributedModelServices.CreatePart(part));
            batch.AddExportedValue<IUserManager>(null);
            batch.AddExportedValue<IUserInterface>(null);
            batch.AddExportedValue<IChartManager>(null);
            new CompositionContainer().Compose(batch);

            Assert.Same(trade, importer.WindowOrderManagement);
            Assert.Same(programming, importer.RealWindowOrderManagement);
            Assert.Same(tester, importer.TesterWindowOrderFactory);
        }
    }
}
