namespace Model.Client
{
    /// <summary>
    /// The instrument subscription of a chart stopped.
    /// </summary>
    public sealed class InstrumentSubscriptionStoppedMessage : DomainEvent
    {
    }
}
