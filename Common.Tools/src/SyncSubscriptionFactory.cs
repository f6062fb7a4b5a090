/*
 * Factory that creates a new SyncSubscription on every call, for any event type.
 */
using GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions;

namespace Common.Tools
{
    internal sealed class SyncSubscriptionFactory : ISubscriptionFactory
    {
        public SyncSubscriptionFactory() { }

        public ISubscription<T> FreeDatabase<T>()
        {
            return new SyncSubscription<T>();
        }
    }
}
