namespace Model.Client
{
    /// <summary>
    /// Instruments were removed from the terminal.
    /// </summary>
    public sealed class MenuItemQueueFunctionType : DomainEvent
    {
        public MenuItemQueueFunctionType(AddinManagerFunctionType[] instrumments)
        {
            Instrumments = instrumments;
        }

        public AddinManagerFunctionType[] Instrumments { get; private set; }
    }
}
