namespace Model.Client
{
    /// <summary>
    /// Instruments were added to the terminal.
    /// </summary>
    public sealed class DialogCollectionFunctionType : DomainEvent
    {
        public DialogCollectionFunctionType(AddinManagerFunctionType[] instrumments)
        {
            Instrumments = instrumments;
        }

        public AddinManagerFunctionType[] Instrumments { get; private set; }
    }
}
