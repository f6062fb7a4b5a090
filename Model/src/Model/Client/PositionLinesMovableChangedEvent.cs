namespace Model.Client
{
    /// <summary>
    /// Moving position lines on the charts was switched on or off.
    /// </summary>
    public sealed class PositionLinesMovableChangedEvent : DomainEvent
    {
        public PositionLinesMovableChangedEvent(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; private set; }
    }
}
