namespace Model.Client
{
    /// <summary>
    /// A server notification that reached this window through the bus instead of the quotes socket.
    /// </summary>
    public sealed class QuotesNotificationEvent : DomainEvent
    {
        public QuotesNotificationEvent(object notification)
        {
            NotificationDTO = notification;
        }

        public object NotificationDTO { get; private set; }
    }
}
