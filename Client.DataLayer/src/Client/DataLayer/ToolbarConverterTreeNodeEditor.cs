namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class ToolbarConverterTreeNodeEditor<TId>
    {
        public ToolbarConverterTreeNodeEditor(TId id)
        {
            this.id = id;
        }

        public TId id { get; }
    }
}
