namespace Model.Client
{
    /// <summary>
    /// The instrument chosen in the instrument selector changed.
    /// </summary>
    public sealed class InstrumentSelectorChangedMessage : DomainEvent
    {
    }
}
