namespace Model.Client
{
    /// <summary>
    /// Instruments of the terminal changed (their conditions or activation).
    /// </summary>
    public sealed class InstrumentsChangedEvent : DomainEvent
    {
        public InstrumentsChangedEvent(Instrument[] instrumments)
        {
            Instrumments = instrumments;
        }

        public Instrument[] Instrumments { get; private set; }
    }
}
