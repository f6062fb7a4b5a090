using GarsaVik.Model.Client.Login.Enums;

namespace Model.Client
{
    /// <summary>
    /// The trade account changed, or its windows are to be cleared for a new session.
    /// </summary>
    public sealed class AccountChangedEvent : DomainEvent, IAccountChannelMessage
    {
        public AccountChangedEvent(ModificationType modification)
        {
            lastWrapper = modification;
        }

        public readonly ModificationType lastWrapper;
    }
}
