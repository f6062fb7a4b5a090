using System;
using System.Collections.Generic;
using System.Linq;
using Model;

namespace GarsaVik.Client.ViewModel
{
    /// <summary>
    /// An event manager of its own: a message reaches the handlers of its type, and those of its
    /// channel when it is published on one.
    /// </summary>
    public sealed class DomainEventAggregator : IEventManager
    {
        private readonly object _sync = new object();
        private readonly List<Tuple<Type, Guid?, Delegate>> _handlers = new List<Tuple<Type, Guid?, Delegate>>();

        public void Subscribe<TMessage>(Action<TMessage> handler) where TMessage : ITimedMessage
        {
            lock (_sync)
                _handlers.Add(Tuple.Create(typeof(TMessage), (Guid?)null, (Delegate)handler));
        }

        public void Subscribe<TMessage>(Guid channelId, Action<TMessage> handler) where TMessage : ITimedMessage
        {
            lock (_sync)
                _handlers.Add(Tuple.Create(typeof(TMessage), (Guid?)channelId, (Delegate)handler));
        }

        public void Unsubscribe<TMessage>(Action<TMessage> handler) where TMessage : ITimedMessage
        {
            lock (_sync)
                _handlers.RemoveAll(h => h.Item1 == typeof(TMessage) && Equals(h.Item3, handler));
        }

        public void Publish<TMessage>(TMessage message) where TMessage : ITimedMessage
        {
            Deliver(message, null);
        }

        public void Publish<TMessage>(Guid channelId, TMessage message) where TMessage : ITimedMessage
        {
            Deliver(message, channelId);
        }

        private void Deliver<TMessage>(TMessage message, Guid? channelId)
        {
            List<Delegate> targets;
            lock (_sync)
                targets = _handlers.Where(h => h.Item1 == typeof(TMessage) && (h.Item2 == null || h.Item2 == channelId))
                    .Select(h => h.Item3).ToList();
            foreach (Action<TMessage> handler in targets)
                handler(message);
        }
    }
}
