namespace Model.Client
{
    /// <summary>
    /// Instruments were removed from the terminal.
    /// </summary>
    public sealed class MenuItemQueueFunctionType : DomainEvent
    {
        public MenuItemQueueFunctionType(Instrument[] instrumments)
        {
            Instrumments = instrumments;
        }

        public Instrument[] Instrumments { get; private set; }
    }
}
