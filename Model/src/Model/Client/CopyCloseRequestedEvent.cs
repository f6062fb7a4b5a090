namespace Model.Client
{
    /// <summary>
    /// The main terminal asks its copies to close.
    /// </summary>
    public sealed class CopyCloseRequestedEvent : DomainEvent
    {
    }
}
