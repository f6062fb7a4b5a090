using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Client.Trade.Events;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Xunit;

namespace Tests.TradeModel
{
    /// <summary>
    /// The account logged in follows the server's notifications, as the host joins its parts: the
    /// bus, the trade processor, the history processor and the position service, with the
    /// notifications delivered and the changes posted on a context that queues them as the UI
    /// dispatcher does.
    /// </summary>
    public class AccountFollowsServerTests : IDisposable
    {
        private readonly SynchronizationContext previous = SynchronizationContext.Current;
        private readonly QueueContext ui = new QueueContext();
        private readonly DomainEventService events = new DomainEventService();
        private readonly Positions service = new Positions();
        private readonly ClientHistoryPositionProcessor history;
        private readonly ClientTradeService processor;
        private readonly TradeAccount account;
        private readonly List<PositionUpdatedEvent> announced = new List<PositionUpdatedEvent>();

        public AccountFollowsServerTests()
        {
            SynchronizationContext.SetSynchronizationContext(ui);
            history = new ClientHistoryPositionProcessor(null, events, service, null, null, null);
            processor = new ClientTradeService(events, null, null, new Tests.ClientLoader.NoRepositories());
            account = Account();
            events.Subscribe<PositionUpdatedEvent>(account.Id, announced.Add);
        }

        public void Dispose() => SynchronizationContext.SetSynchronizationContext(previous);

        [Fact]
        public void PositionsHistoryAndBalanceFollowTheServerWhileTheAccountIsLoggedIn()
        {
            events.Publish(account.Id, new AccountLoggedInNotification(account, false));
            // A dialog that subscribes after the login, as ClosePositionsManager does, reads the
            // closed position from the account when it hears it closed.
            ClientPosition heldAtClose = null;
            events.Subscribe<ServerPositionChangedEvent>(account.Id, m =>
            {
                if (m.Type == ModificationType.Closed)
                    heldAtClose = account.OpenPositions.FirstOrDefault(p => p.Id == m.PositionId);
            });
            var id = Guid.NewGuid();

            var opened = service.Active[id] = Position(id, 7);
            Notify(id, ModificationType.Opened);
            Assert.Empty(account.OpenPositions);
            ui.Drain();
            Assert.Same(opened, account.OpenPositions.Single());
            Assert.Equal(ModificationType.Added, announced.Last().Type);
            Assert.Equal(ModificationSource.External, announced.Last().Source);

            var modified = service.Active[id] = Position(id, 8);
            Notify(id, ModificationType.Modified);
            ui.Drain();
            Assert.Same(modified, account.OpenPositions.Single());
            Assert.Same(modified, announced.Last().Position);
            Assert.Equal(ModificationType.Modified, announced.Last().Type);

            // A failed request changes nothing.
            Notify(Guid.NewGuid(), ModificationType.Modified);
            ui.Drain();
            Assert.Same(modified, account.OpenPositions.Single());
            Assert.Equal(2, announced.Count);

            service.Active.Remove(id);
            var closed = Position(id, 9);
            closed.DateClosed = new DateTime(2024, 3, 4);
            service.Closed.Add(closed);
            Notify(id, ModificationType.Closed);
            Assert.Same(modified, heldAtClose);
            ui.Drain();
            Assert.Empty(account.OpenPositions);
            Assert.Equal(new long[] { 8 }, service.ClosedAsked);
            Assert.Same(closed, announced.Last().Position);
            Assert.Equal(ModificationType.Closed, announced.Last().Type);
            Assert.Same(closed, history.Positions.Single());
            Assert.Equal(id, history.FilteredPositions.Single().Id);

            var pending = Guid.NewGuid();
            service.Active[pending] = Position(pending, 10);
            Notify(pending, ModificationType.PendingCreated);
            ui.Drain();
            Assert.Equal(pending, account.OpenPositions.Single().Id);
            Notify(pending, ModificationType.Canceled);
            ui.Drain();
            Assert.Empty(account.OpenPositions);
            Assert.Equal(5, announced.Count);
            Assert.Equal(ModificationType.Added, announced[3].Type);
            Assert.Equal(ModificationType.Canceled, announced[4].Type);
            Assert.Single(history.Positions);

            // A position that its own request closed is no longer kept: the server's Closed asks nothing.
            var own = Guid.NewGuid();
            account.ApplyPositionChange(Position(own, 11), ModificationType.Added, ModificationSource.User);
            account.ApplyPositionChange(Position(own, 12), ModificationType.Closed, ModificationSource.User);
            Notify(own, ModificationType.Closed);
            ui.Drain();
            Assert.Equal(new long[] { 8 }, service.ClosedAsked);
            Assert.Equal(7, announced.Count);
            Assert.Equal(2, history.Positions.Count());

            events.Publish(account.Id, new BalanceChangedEvent(1250m));
            Assert.Equal(1250m, account.Balance);
            Assert.Equal(1250m, account.Equity);
            Assert.Equal(1250m, account.FreeMargin);
        }

        [Fact]
        public void AnAccountNoLongerLoggedInFollowsNothing()
        {
            events.Publish(account.Id, new AccountLoggedInNotification(account, false));
            events.Publish(account.Id, new AccountLoggedOutEvent(account.Id));
            Assert.Null(processor.Current);
            var id = Guid.NewGuid();
            service.Active[id] = Position(id, 1);
            Notify(id, ModificationType.Opened);
            events.Publish(account.Id, new BalanceChangedEvent(5m));
            ui.Drain();
            Assert.Empty(account.OpenPositions);
            Assert.Empty(announced);
            Assert.Equal(1000m, account.Balance);

            // Logged in again, then another account is chosen.
            events.Publish(account.Id, new AccountLoggedInNotification(account, true));
            events.Publish(account.Id, new BalanceChangedEvent(900m));
            var other = Account();
            events.Publish(other.Id, new AccountLoggedInNotification(other, false));
            events.Publish(account.Id, new BalanceChangedEvent(800m));
            events.Publish(other.Id, new BalanceChangedEvent(700m));
            Assert.Equal(900m, account.Balance);
            Assert.Equal(700m, other.Balance);
        }

        [Fact]
        public void AClosedOrCanceledThatArrivesWhileThePositionIsReadIsDecidedOnceItIsHeld()
        {
            events.Publish(account.Id, new AccountLoggedInNotification(account, false));
            var id = Guid.NewGuid();
            service.Reading = new TaskCompletionSource<ClientPosition>();
            Notify(id, ModificationType.Opened);
            ui.Drain();
            Notify(id, ModificationType.Closed);
            ui.Drain();
            service.Reading.SetResult(Position(id, 7));
            ui.Drain();
            Assert.Empty(account.OpenPositions);
            Assert.Equal(id, history.Positions.Single().Id);

            var pending = Guid.NewGuid();
            service.Reading = new TaskCompletionSource<ClientPosition>();
            Notify(pending, ModificationType.PendingCreated);
            Notify(pending, ModificationType.Canceled);
            ui.Drain();
            service.Reading.SetResult(Position(pending, 8));
            ui.Drain();
            Assert.Empty(account.OpenPositions);
            Assert.Single(history.Positions);
            Assert.Equal(new[] { ModificationType.Added, ModificationType.Closed, ModificationType.Added, ModificationType.Canceled },
                announced.Select(a => a.Type).ToArray());
        }

        private TradeAccount Account() =>
            new ClientAccount(Guid.NewGuid(), "1001", default(AccountCategory), null, 100, 50, null, 1000m, new ClientPosition[0],
                new List<InstrumentTradeConditions>(), events, service, null, null, null, null, history, false);

        private void Notify(Guid positionId, ModificationType type) =>
            events.Publish(account.Id, new ServerPositionChangedEvent(account.Id, positionId, null, type));

        /// <summary>A market position of the account whose timestamp is the one given.</summary>
        private ClientPosition Position(Guid id, long timestamp)
        {
            var order = new PositionOrder(Guid.NewGuid(), id, ExecutionRule.Buy, DateTime.UtcNow, 1m, 1.1, null, 0, null, null, null,
                DateTime.UtcNow, 1m, 1.1, OrderState.Executed, null, default(OrderCloseReason), default(TradeServerErrorCode), null, null);
            var stamp = BitConverter.GetBytes(timestamp);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(stamp);
            return new ClientPosition(id, 1, account == null ? Guid.Empty : account.Id, Guid.NewGuid(), null, 0m, 0m, new[] { order }, 0m, null)
            {
                Timestamp = stamp
            };
        }

        /// <summary>Queues what is posted until the test drains it, as the UI dispatcher does.</summary>
        private sealed class QueueContext : SynchronizationContext
        {
            private readonly Queue<Tuple<SendOrPostCallback, object>> posted = new Queue<Tuple<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue(Tuple.Create(d, state));

            public void Drain()
            {
                while (posted.Count > 0)
                {
                    var next = posted.Dequeue();
                    next.Item1(next.Item2);
                }
            }
        }

        /// <summary>
        /// The position service: the active positions and the closed ones the test set, and the timestamps asked for;
        /// an active position is read from Reading, when the test sets it, once the test completes it.
        /// </summary>
        private sealed class Positions : IPositionService
        {
            public readonly Dictionary<Guid, ClientPosition> Active = new Dictionary<Guid, ClientPosition>();
            public readonly List<ClientPosition> Closed = new List<ClientPosition>();
            public readonly List<long> ClosedAsked = new List<long>();
            public TaskCompletionSource<ClientPosition> Reading;

            public Task<ClientPosition> GetActivePosition(Guid id)
            {
                if (Reading != null)
                    return Reading.Task;
                ClientPosition position;
                return Active.TryGetValue(id, out position)
                    ? Task.FromResult(position)
                    : Task.FromException<ClientPosition>(new InvalidOperationException("no such position"));
            }

            public Task<ClientPosition[]> GetClosedPositions(long positionTimestamp)
            {
                ClosedAsked.Add(positionTimestamp);
                return Task.FromResult(Closed.ToArray());
            }

            public Task<Tuple<ClientPosition[], MoneyTransferLog[]>> GetClosedPositionsEx(long positionTimestamp, long transferLogTimestamp) =>
                Task.FromResult(Tuple.Create(new ClientPosition[0], new MoneyTransferLog[0]));

            public Task<ClientPosition[]> GetActivePositions() => throw new NotSupportedException();
            public Task<ClientPosition[]> GetClosedPositions(DateTime from, DateTime till) => throw new NotSupportedException();
            public Task<MoneyTransferLog[]> GetMoneyTransferLog(DateTime from, DateTime till) => throw new NotSupportedException();
            public Task<decimal> GetBalance(DateTime from) => throw new NotSupportedException();
            public Task<decimal> GetBalance() => throw new NotSupportedException();
        }
    }
}
