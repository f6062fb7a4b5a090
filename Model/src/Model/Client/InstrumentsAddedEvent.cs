namespace Model.Client
{
    /// <summary>
    /// Instruments were added to the terminal.
    /// </summary>
    public sealed class InstrumentsAddedEvent : DomainEvent
    {
        public InstrumentsAddedEvent(Instrument[] instrumments)
        {
            Instrumments = instrumments;
        }

        public Instrument[] Instrumments { get; private set; }
    }
}
