namespace Model.Client
{
    /// <summary>
    /// Instruments were added to the terminal.
    /// </summary>
    public sealed class DialogCollectionFunctionType : PathScopeFunctionType
    {
        public DialogCollectionFunctionType(AddinManagerFunctionType[] instrumments)
        {
            Instrumments = instrumments;
        }

        public AddinManagerFunctionType[] Instrumments { get; private set; }
    }
}
