/*
 * Chooses the queue behind queued subscriptions. FreeDatabase uses SimpleQueue, ClearSymbol moves
 * to UniqueQueue-backed subscriptions for equatable event types, and SortProcess(limit) moves to
 * subscriptions built on LimitedQueueFactory.
 */
using GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions;

namespace Common.Tools
{
    internal sealed class QueuedSubscriptionFactory : IQueuedSubscriptionFactory, ISubscriptionFactory
    {
        public QueuedSubscriptionFactory() { }

        public ISubscription<T> FreeDatabase<T>()
        {
            return new QueuedSubscription<T, SimpleQueue<T>>();
        }

        public IUniqueQueuedSubscriptionFactory ClearSymbol()
        {
            return new UniqueQueuedSubscriptionFactory();
        }

        public ISubscriptionFactory SortProcess(int limit)
        {
            return new LimitedQueuedSubscriptionFactory(limit);
        }
    }
}
