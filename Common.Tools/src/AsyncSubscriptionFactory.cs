/*
 * Factory that creates a separate AsyncSubscription each time one is requested, for any event
 * type.
 */
using GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions;

namespace Common.Tools
{
    internal sealed class AsyncSubscriptionFactory : ISubscriptionFactory
    {
        public AsyncSubscriptionFactory() { }

        public ISubscription<T> FreeDatabase<T>()
        {
            return new AsyncSubscription<T>();
        }
    }
}
