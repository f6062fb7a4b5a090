using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.Signals;
using GarsaVik.Model.Client.Trade;
using Model;
using Model.Client;
using Xunit;

namespace Tests.ClientLoader
{
    /// <summary>The services the MEF host makes and hands on: trade, history, user and signals.</summary>
    public class ServicesTests
    {
        private readonly DomainEventService events = new DomainEventService();

        [Fact]
        public void TradeProcessorLogsInAndTakesTheAccountTheLoginServiceReports()
        {
            var login = new LoginService();
            var processor = new ClientTradeService(events, login, null, new NoRepositories());
            var account = Make.Account(events);
            AccountLoggedInEvent announced = null;
            events.Subscribe<AccountLoggedInEvent>(m => announced = m);

            processor.LoginToTradeAccount(account.Id);
            Assert.Equal(new[] { account.Id }, login.AccountsAsked);
            Assert.False(processor.IsLoggedIn);

            // The login service reports the account on its channel, as its reconnect loop does.
            events.Publish(account.Id, new AccountLoggedInNotification(account, true));
            Assert.Same(account, processor.Current);
            Assert.True(processor.HasCurrentAccount);
            Assert.Same(account, announced.Account);
            Assert.True(announced.IsReconnect);
            Assert.False(processor.IsIPammAccount);

            events.Publish(new ConnectionStatusChanged(ConnectionStatus.NormalHight));
            Assert.True(processor.IsConnected);
            events.Publish(new ConnectionStatusChanged(ConnectionStatus.Unreacheble));
            Assert.False(processor.IsConnected);
        }

        [Fact]
        public void HistoryIsRequestedAtLoginThenLoadedByPeriodAndFiltered()
        {
            var instruments = new InstrumentList("EURUSD", "GBPUSD");
            Guid eur = instruments.TestPartition[0].Id, gbp = instruments.TestPartition[1].Id, strategy = Guid.NewGuid();
            var day = new DateTime(2024, 3, 4);
            var positions = new PositionService
            {
                Positions = new[] { Make.Position(eur, null, day.AddHours(10)), Make.Position(gbp, strategy, day.AddDays(1).AddHours(10)) },
                Transfers = new[] { new MoneyTransferLog(day.AddDays(-7), "deposit", 1000m, default(MoneyTransactionType), 1000m, 1) }
            };
            var history = new ClientHistoryPositionProcessor(null, events, positions, null, null, instruments);
            var account = Make.Account(events);
            var announced = new List<ClosedPositionsModifiedEvent>();
            events.Subscribe<ClosedPositionsModifiedEvent>(account.Id, announced.Add);
            Assert.False(history.IsHistoryLoaded);

            events.Publish(new AccountLoggedInEvent(account, false));
            Assert.True(history.IsHistoryLoaded);
            Assert.Equal(day.AddDays(-7), history.FirstMoneyTransferDateTime);
            Assert.Equal(day.AddDays(-7), history.GetTradeQualityStart(default(DateTime)));
            Assert.Equal(2, announced.Single().Positions.Count());
            Assert.True(announced.Single().IsLoaded);

            history.LoadHistoryPositions(day.AddDays(1), day.AddDays(2), false);
            Assert.Equal(new[] { gbp }, history.Positions.Select(p => p.InstrumentId));
            Assert.Empty(history.MoneyTransferLogs);
            Assert.Equal(2, announced.Count);

            history.LoadHistoryPositions(DateTime.MinValue, DateTime.MaxValue, false);
            history.FilterPositions(new[] { "EURUSD" }, new List<Guid?>(), history.FilteredPositions, false);
            Assert.Equal(new[] { eur }, history.FilteredPositions.Select(p => p.InstrumentId));
            history.FilterPositions(new List<string>(), new List<Guid?> { strategy }, history.FilteredPositions, false);
            Assert.Equal(new[] { gbp }, history.FilteredPositions.Select(p => p.InstrumentId));
            Assert.Equal(new[] { eur }, history.GetPositionsClosedOn(day, eur).Select(p => p.InstrumentId));
            Assert.Equal(new[] { gbp, eur }, history.GetLastPositions(true).Select(p => p.InstrumentId));
        }

        [Fact]
        public void UserManagerKeepsTheProfileOfASuccessfulLogonOnly()
        {
            var login = new LoginService { Profile = new UserProfile("Ivan", "Ivan", "Petrov", "Petrov", "mail", "p1", "u1") };
            var users = new UserManagerService(events, login, new InstrumentList());

            users.LogOnUser("ivan", "hash").Wait();
            Assert.Equal("Ivan Petrov", users.Fio);
            Assert.Equal("ivan", users.UserName);
            Assert.Equal("u1", users.UserId);
            Assert.True(users.IsUserLoggedOn);

            var failure = new InvalidOperationException("wrong password");
            var refused = new UserManagerService(events, new LoginService { Failure = failure }, new InstrumentList());
            var logon = refused.LogOnUser("ivan", "bad");
            Assert.Same(failure, Assert.Throws<AggregateException>(() => logon.Wait()).InnerException);
            Assert.False(refused.IsUserLoggedOn);
            Assert.Null(refused.UserName);
        }

        [Fact]
        public void SignalsOfTheAccountAreReadAtLoginAndKeptAsTheyAreCreatedAndRemoved()
        {
            var service = new SignalService();
            var account = Make.Account(events);
            service.AddSmsSignal(Guid.NewGuid(), Guid.NewGuid(), default(SignalCondition), 1.2, "other account", "1");
            var own = service.AddSmsSignal(account.Id, Guid.NewGuid(), default(SignalCondition), 1.3, "own", "2").Result;
            var signals = new SignalsProcessor(events, service);
            var created = new List<Signal>();
            var removed = new List<Guid>();
            events.Subscribe<SignalCreatedEvent>(e => created.Add(e.Signal));
            events.Subscribe<SignalRemovedEvent>(e => removed.Add(e.SignalId));

            events.Publish(new AccountLoggedInEvent(account, false));
            Assert.Equal(new[] { own }, signals.Signals);

            var sms = signals.CreateSms(Guid.NewGuid(), default(SignalCondition), 1.4, "new", "3").Result;
            Assert.Equal(account.Id, sms.AccountId);
            Assert.Equal(new Signal[] { own, sms }, created);

            signals.RemoveSignal(own.Id).Wait();
            Assert.Equal(new[] { sms }, signals.Signals);
            Assert.Equal(new[] { own.Id }, removed);
        }

        /// <summary>The imports the other parts make of the services, as the MEF host composes them.</summary>
        private sealed class Importer
        {
            [Import] public IEventManager Events { get; set; }
            [Import] public IClientTradeProcessor TradeProcessor { get; set; }
            [Import] public IClientHistoryPositionProcessor HistoryProcessor { get; set; }
            [Import] public IUserManager UserManager { get; set; }
            [Import] public ISignalsProcessor SignalsProcessor { get; set; }
        }

        [Fact]
        public void ComposedServicesSatisfyTheImportsOfTheParts()
        {
            var login = new LoginService();
            object[] parts =
            {
                events, new ClientTradeService(events, login, null, new NoRepositories()),
                new ClientHistoryPositionProcessor(null, events, new PositionService(), null, null, new InstrumentList()),
                new UserManagerService(events, login, new InstrumentList()), new SignalsProcessor(events, new SignalService())
            };
            var importer = new Importer();

            new CompositionContainer().ComposeParts(parts.Concat(new object[] { importer }).ToArray());

            Assert.Equal(parts, new object[] { importer.Events, importer.TradeProcessor, importer.HistoryProcessor, importer.UserManager, importer.SignalsProcessor });
        }
    }
}
