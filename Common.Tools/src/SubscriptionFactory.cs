/*
 * Root of the subscription kinds returned by EventSubscriptions.FreeComponent. FreeDatabase gives
 * a SimpleSubscription directly. ShowResource, SplitAddin and ConnectBookmark return factories for
 * sync, async and queued subscriptions. Every call builds a new object.
 */
using GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions;

namespace Common.Tools
{
    internal sealed class SubscriptionFactory : ISubscriptionKinds, ISubscriptionFactory
    {
        public SubscriptionFactory() { }

        public ISubscription<T> FreeDatabase<T>()
        {
            return new SimpleSubscription<T>();
        }

        public ISubscriptionFactory ShowResource()
        {
            return new SyncSubscriptionFactory();
        }

        public ISubscriptionFactory SplitAddin()
        {
            return new AsyncSubscriptionFactory();
        }

        public IQueuedSubscriptionFactory ConnectBookmark()
        {
            return new QueuedSubscriptionFactory();
        }
    }
}
