namespace Model
{
    /// <summary>
    /// Wraps one price tick so it can be passed on as a single object.
    /// </summary>
    public sealed class DiskScopeFunctionType : DomainEvent
    {
        public readonly VectorEditorFunctionType messageToken;

        public DiskScopeFunctionType(VectorEditorFunctionType messageToken)
        {
            this.messageToken = messageToken;
        }
    }
}
