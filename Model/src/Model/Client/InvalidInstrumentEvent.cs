namespace Model.Client
{
    /// <summary>
    /// The quotes server rejected an instrument.
    /// </summary>
    public sealed class InvalidInstrumentEvent : DomainEvent, IAccountChannelMessage
    {
    }
}
