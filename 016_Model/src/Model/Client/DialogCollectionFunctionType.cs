namespace Model.Client
{
    /// <summary>
    /// Instruments were added to the terminal.
    /// </summary>
    public sealed class DialogCollectionFunctionType : DomainEvent
    {
        public DialogCollectionFunctionType(Instrument[] instrumments)
        {
            Instrumments = instrumments;
        }

        public Instrument[] Instrumments { get; private set; }
    }
}
