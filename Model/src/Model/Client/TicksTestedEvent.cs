namespace Model.Client
{
    /// <summary>
    /// The tester went through more ticks of an instrument; logInstance is how many it has tested.
    /// </summary>
    public sealed class TicksTestedEvent : DomainEvent
    {
        public TicksTestedEvent(ulong logInstanceValue)
        {
            logInstance = logInstanceValue;
        }

        public readonly ulong logInstance;
    }
}
