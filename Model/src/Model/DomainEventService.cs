using System;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// The domain event manager: hands each published message to the handlers subscribed to its
    /// type, on all channels or on the message's channel, in the order they subscribed.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IEventManager))]
    public sealed class DomainEventService : IEventManager
    {
        private readonly object syncRoot = new object();
        private readonly List<Tuple<Type, Guid?, Delegate>> handlers = new List<Tuple<Type, Guid?, Delegate>>();

        public void Subscribe<TMessage>(Action<TMessage> handler) where TMessage : ITimedMessage
        {
            lock (syncRoot) handlers.Add(Tuple.Create(typeof(TMessage), (Guid?)null, (Delegate)handler));
        }

        public void Subscribe<TMessage>(Guid channelId, Action<TMessage> handler) where TMessage : ITimedMessage
        {
            lock (syncRoot) handlers.Add(Tuple.Create(typeof(TMessage), (Guid?)channelId, (Delegate)handler));
        }

        public void Unsubscribe<TMessage>(Action<TMessage> handler) where TMessage : ITimedMessage
        {
            lock (syncRoot) handlers.RemoveAll(h => h.Item1 == typeof(TMessage) && Equals(h.Item3, handler));
        }

        public void Publish<TMessage>(TMessage message) where TMessage : ITimedMessage
        {
            Deliver(null, message);
        }

        public void Publish<TMessage>(Guid channelId, TMessage message) where TMessage : ITimedMessage
        {
            Deliver(channelId, message);
        }

        /// <summary>
        /// A message without a channel reaches only the handlers subscribed on all channels; a
        /// message on a channel reaches those and the handlers of that channel.
        /// </summary>
        private void Deliver<TMessage>(Guid? channelId, TMessage message)
        {
            List<Tuple<Type, Guid?, Delegate>> targets;
            lock (syncRoot) targets = handlers.FindAll(h => h.Item1 == typeof(TMessage) && (h.Item2 == null || h.Item2 == channelId));
            foreach (var target in targets)
            {
                ((Action<TMessage>)target.Item3)(message);
            }
        }
    }
}
