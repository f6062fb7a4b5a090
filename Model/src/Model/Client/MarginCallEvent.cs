namespace Model.Client
{
    /// <summary>
    /// The margin call state of the trade account changed.
    /// </summary>
    public sealed class MarginCallEvent : DomainEvent
    {
        public MarginCallEvent(bool isMarginCall)
        {
            IsMarginCall = isMarginCall;
        }

        public bool IsMarginCall { get; private set; }
    }
}
