using GarsaVik.Model.Client.Login.Enums;

namespace Model.Client
{
    /// <summary>
    /// The server announces a program update.
    /// </summary>
    public sealed class UpdateNotificationEvent : DomainEvent, IAccountChannelMessage
    {
        public UpdateNotificationEvent(NotificationUpdate update)
        {
            Update = update;
        }

        public NotificationUpdate Update { get; private set; }

        public NotificationUpdate addressHeader => Update;
    }
}
