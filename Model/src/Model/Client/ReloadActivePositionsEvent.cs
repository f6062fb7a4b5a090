namespace Model.Client
{
    /// <summary>
    /// The active positions of the trade account are to be loaded again.
    /// </summary>
    public sealed class ReloadActivePositionsEvent : DomainEvent
    {
    }
}
