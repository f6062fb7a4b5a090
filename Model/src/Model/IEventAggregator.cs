/*
 * Publish/subscribe hub keyed by message type, with optional Guid channels. Every message type
 * must implement ITimedMessage. Unsubscribe has no channel overload.
 */
namespace Model
{
    public interface IEventAggregator
    {
        void Subscribe<TMessage>(System.Action<TMessage> handler) where TMessage : ITimedMessage;

        void Subscribe<TMessage>(System.Guid channelId, System.Action<TMessage> handler) where TMessage : ITimedMessage;

        void Unsubscribe<TMessage>(System.Action<TMessage> handler) where TMessage : ITimedMessage;

        void Publish<TMessage>(TMessage message) where TMessage : ITimedMessage;

        void Publish<TMessage>(System.Guid channelId, TMessage message) where TMessage : ITimedMessage;
    }
}
