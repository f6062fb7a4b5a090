namespace Model.Client
{
    /// <summary>
    /// New ticks of one instrument, published on that instrument's channel.
    /// </summary>
    public sealed class QuotesReceivedEvent : DomainEvent
    {
        public QuotesReceivedEvent(Tick[] ticks)
        {
            rootCaption = ticks;
        }

        public readonly Tick[] rootCaption;
    }
}
