namespace Model.Client
{
    /// <summary>
    /// The trade systems that run on a chart changed.
    /// </summary>
    public sealed class TradeSystemsChangedMessage : DomainEvent
    {
    }
}
