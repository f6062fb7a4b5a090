/*
 * Helpers for getting subscriptions: the root factory of subscription kinds, lazily created
 * subscriptions, and moving a handler from one subscription to another.
 */
using System;

namespace Common.Tools
{
    public static class EventSubscriptions
    {
        public static ISubscriptionKinds FreeComponent()
        {
            return new SubscriptionFactory();
        }

        /// <summary>
        /// The factory runs only when Value is first read, and later reads return that same
        /// subscription.
        /// </summary>
        public static Lazy<ISubscription<T>> FreeDatabase<T>(this ISubscriptionFactory  @this)
        {
            return new Lazy<ISubscription<T>>(@this.FreeDatabase<T>);
        }

        public static Lazy<ISubscription<T>> FreeDatabase<T>(this IUniqueQueuedSubscriptionFactory @this)
            where T : System.IEquatable<T>
        {
            return new Lazy<ISubscription<T>>(@this.FreeComponent<T>);
        }

        /// <summary>
        /// The handler is removed from current and added to subscription, which then becomes
        /// current. Passing the instance already held does nothing, and a null on either side skips
        /// that step, so passing null only detaches.
        /// </summary>
        public static void ClearSymbol<T>(this IEventHandler<T> handler, ISubscription<T> subscription, ref ISubscription<T> current)
        {
            if (current == subscription) return;

            if (current != null)
                current.FreeDatabase(handler);

            current = subscription;

            if (current != null)
                current.FreeComponent(handler);
        }
    }
}
