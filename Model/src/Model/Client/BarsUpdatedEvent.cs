namespace Model.Client
{
    /// <summary>
    /// The server's bars were updated.
    /// </summary>
    public sealed class BarsUpdatedEvent : DomainEvent, IAccountChannelMessage
    {
    }
}
