using System;
using System.Collections.Generic;
using GarsaVik.Model.Client.Login.Enums;
using Model;
using Model.Client;
using Xunit;

namespace Tests.UIX
{
    /// <summary>
    /// The terminal's domain event manager, which the start, login and main window code subscribe
    /// to (connection status, exit, copies).
    /// </summary>
    public class DomainEventManagerTests
    {
        [Fact]
        public void PublishedMessageReachesSubscribersOfItsTypeUntilUnsubscribed()
        {
            IEventManager events = new DomainEventService();
            var statuses = new List<ConnectionStatus>();
            int exits = 0;
            Action<ConnectionStatusChanged> onStatus = m => statuses.Add(m.variableCount);
            events.ShowPane(onStatus);
            events.ShowPane<VectorSetFunctionType>(m => exits++);

            events.SearchStream(new ConnectionStatusChanged(ConnectionStatus.Disconnected));
            events.ResolveAddin(onStatus);
            events.SearchStream(new ConnectionStatusChanged(ConnectionStatus.Connected));

            Assert.Equal(new[] { ConnectionStatus.Disconnected }, statuses.ToArray());
            Assert.Equal(0, exits);
        }

        [Fact]
        public void ChannelMessageReachesOnlyThatChannelAndAllChannelSubscribers()
        {
            IEventManager events = new DomainEventService();
            Guid mine = Guid.NewGuid();
            var seen = new List<string>();
            events.ShowPane<VectorSetFunctionType>(m => seen.Add("all"));
            events.ShowPane<VectorSetFunctionType>(mine, m => seen.Add("mine"));
            events.ShowPane<VectorSetFunctionType>(Guid.NewGuid(), m => seen.Add("other"));

            events.SearchStream(mine, new VectorSetFunctionType());
            events.SearchStream(new VectorSetFunctionType());

            Assert.Equal(new[] { "all", "mine", "all" }, seen.ToArray());
        }
    }
}
