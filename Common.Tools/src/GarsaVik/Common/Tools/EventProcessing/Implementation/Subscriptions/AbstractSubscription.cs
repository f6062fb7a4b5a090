/*
 * Base class for subscriptions. Handlers are kept in a ConcurrentWeakCollection whose element
 * wrapper is Weak of the handler type. FreeComponent adds a handler and FreeDatabase removes it,
 * and subclasses use the protected Subscribers collection when they implement ClearSymbol.
 */
using System;
using GarsaVik.Common.Tools.Concurrent;

namespace GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions
{
    /// <summary>
    /// Базовый класс для реализации подписок
    /// </summary>
    /// <typeparam name="TEventData">Тип события</typeparam>
    [Serializable]
    internal abstract class AbstractSubscription<TEventData> : global::Common.Tools.ISubscription<TEventData>
    {
        /// <summary>
        /// Each subclass decides here how and when eventData reaches the handlers in Subscribers.
        /// </summary>
        public abstract void ClearSymbol(TEventData eventData);

        private readonly ConcurrentWeakCollection<global::Common.Tools.IEventHandler<TEventData>, Weak<global::Common.Tools.IEventHandler<TEventData>>> _subscribers =
            new ConcurrentWeakCollection<global::Common.Tools.IEventHandler<TEventData>, Weak<global::Common.Tools.IEventHandler<TEventData>>>();

        protected AbstractSubscription() { }

        /// <summary>
        /// Подписчики на события
        /// </summary>
        protected ConcurrentWeakCollection<global::Common.Tools.IEventHandler<TEventData>, Weak<global::Common.Tools.IEventHandler<TEventData>>> Subscribers
        {
            get { return _subscribers; }
        }

        /// <summary>
        /// EventSubscriptions.ClearSymbol calls FreeDatabase on the old subscription and then this
        /// method on the new one, to move a handler between them.
        /// </summary>
        public void FreeComponent(global::Common.Tools.IEventHandler<TEventData> handler)
        {
            _subscribers.Add(handler);
        }
        public void FreeDatabase(global::Common.Tools.IEventHandler<TEventData> handler)
        {
            _subscribers.Remove(handler);
        }
    }
}
