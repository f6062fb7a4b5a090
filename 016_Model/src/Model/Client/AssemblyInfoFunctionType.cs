namespace Model.Client
{
    /// <summary>
    /// Instruments of the terminal changed (their conditions or activation).
    /// </summary>
    public sealed class AssemblyInfoFunctionType : DomainEvent
    {
        public AssemblyInfoFunctionType(AddinManagerFunctionType[] instrumments)
        {
            Instrumments = instrumments;
        }

        public AddinManagerFunctionType[] Instrumments { get; private set; }
    }
}
