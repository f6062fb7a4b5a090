namespace Model.Client
{
    /// <summary>
    /// Instruments were removed from the terminal.
    /// </summary>
    public sealed class InstrumentsRemovedEvent : DomainEvent
    {
        public InstrumentsRemovedEvent(Instrument[] instrumments)
        {
            Instrumments = instrumments;
        }

        public Instrument[] Instrumments { get; private set; }
    }
}
