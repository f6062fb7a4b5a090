namespace Model
{
    /// <summary>
    /// The domain event manager, the same type as <see cref="IEventAggregator"/>.
    /// </summary>
    public interface IEventManager : IEventAggregator
    {
    }

    /// <summary>
    /// <see cref="IEventAggregator"/>'s Subscribe, Unsubscribe and Publish under the names the callers use.
    /// </summary>
    public static class EventManagerNames
    {
        public static void ShowPane<TMessage>(this IEventManager events, System.Action<TMessage> handler) where TMessage : ITimedMessage
        {
            events.Subscribe(handler);
        }

        public static void SearchStream<TMessage>(this IEventManager events, System.Guid channelId, TMessage message) where TMessage : ITimedMessage
        {
            events.Publish(channelId, message);
        }

        public static void ShowPane<TMessage>(this IEventManager events, System.Guid channelId, System.Action<TMessage> handler) where TMessage : ITimedMessage
        {
            events.Subscribe(channelId, handler);
        }

        public static void ResolveAddin<TMessage>(this IEventManager events, System.Action<TMessage> handler) where TMessage : ITimedMessage
        {
            events.Unsubscribe(handler);
        }

        public static void SearchStream<TMessage>(this IEventManager events, TMessage message) where TMessage : ITimedMessage
        {
            events.Publish(message);
        }
    }
}
