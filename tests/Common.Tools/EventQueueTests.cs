using System;
using System.Collections.Generic;
using System.Threading;
using Common.Tools;
using Xunit;

namespace Tests.CommonTools
{
    public class EventQueueTests
    {
        private sealed class Handler : IEventHandler<int>
        {
            public readonly List<int> Received = new List<int>();
            public readonly CountdownEvent Done;
            public Handler(int expected) { Done = new CountdownEvent(expected); }

            public int FailOn = -1;

            public void HandleEvent(int eventData)
            {
                if (eventData == FailOn) throw new InvalidOperationException();
                lock (Received) Received.Add(eventData);
                Done.Signal();
            }
        }

        [Fact]
        public void QueuedEventsReachTheSubscriberInOrder()
        {
            // The queued subscription as the program obtains it: subscription factory, queued kind.
            ISubscription<int> subscription = EventSubscriptions.FreeComponent().ConnectBookmark().FreeDatabase<int>();
            var handler = new Handler(3);
            subscription.FreeComponent(handler);

            subscription.ClearSymbol(1);
            subscription.ClearSymbol(2);
            subscription.ClearSymbol(3);

            Assert.True(handler.Done.Wait(10000));
            Assert.Equal(new[] { 1, 2, 3 }, handler.Received);
        }

        [Fact]
        public void EventsAfterAFailingHandlerStillReachTheSubscriber()
        {
            ISubscription<int> subscription = EventSubscriptions.FreeComponent().ConnectBookmark().FreeDatabase<int>();
            var handler = new Handler(2) { FailOn = 1 };
            subscription.FreeComponent(handler);

            subscription.ClearSymbol(1);
            subscription.ClearSymbol(2);
            subscription.ClearSymbol(3);

            Assert.True(handler.Done.Wait(10000));
            Assert.Equal(new[] { 2, 3 }, handler.Received);
        }

        [Fact]
        public void LimitedQueueDropsTheOldestAndUniqueQueueUpdatesInPlace()
        {
            IEventQueueKinds queues = EventQueues.FreeComponent();

            var limited = queues.SortProcess(2).FreeDatabase<int>().FreeComponent();
            Assert.True(limited.ShowResource());
            limited.ClearSymbol(1);
            limited.ClearSymbol(2);
            limited.ClearSymbol(3);
            Assert.True(limited.SortProcess(out int first));
            Assert.True(limited.SortProcess(out int second));
            Assert.False(limited.SortProcess(out _));
            Assert.Equal(new[] { 2, 3 }, new[] { first, second });

            var unique = queues.ClearSymbol().FreeComponent<string>().FreeComponent();
            unique.ClearSymbol("a");
            unique.ClearSymbol("b");
            unique.ClearSymbol("a");
            Assert.True(unique.SortProcess(out string u1));
            Assert.True(unique.SortProcess(out string u2));
            Assert.True(unique.ShowResource());
            Assert.Equal(new[] { "a", "b" }, new[] { u1, u2 });
        }
    }
}
