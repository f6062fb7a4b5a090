/*
 * Builds queued subscriptions from a LimitedQueueFactory of the stored length. A limit below 1 is
 * not rejected here; it throws ArgumentOutOfRangeException from LimitedQueueFactory when
 * FreeDatabase is called.
 */
using GarsaVik.Common.Tools.EventProcessing.Implementation.QueueFactories;
using GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions;

namespace Common.Tools
{
    internal sealed class LimitedQueuedSubscriptionFactory : ISubscriptionFactory
    {
        private readonly int _limit;

        internal LimitedQueuedSubscriptionFactory(int limit)
        {
            this._limit = limit;
        }

        public ISubscription<T> FreeDatabase<T>()
        {
            return new QueuedSubscription<T>(new LimitedQueueFactory<T>(this._limit));
        }
    }
}
