/*
 * Creates subscriptions whose queue type is UniqueQueue, which is why T must implement
 * IEquatable<T>.
 */
using GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions;

namespace Common.Tools
{
    internal sealed class UniqueQueuedSubscriptionFactory : IUniqueQueuedSubscriptionFactory
    {
        public UniqueQueuedSubscriptionFactory() { }

        public ISubscription<T> FreeComponent<T>()
            where T : System.IEquatable<T>
        {
            return new QueuedSubscription<T, UniqueQueue<T>>();
        }
    }
}
