namespace Model.Client
{
    /// <summary>
    /// The server's swap file was updated.
    /// </summary>
    public sealed class SwapFileUpdatedEvent : DomainEvent, IAccountChannelMessage
    {
    }
}
