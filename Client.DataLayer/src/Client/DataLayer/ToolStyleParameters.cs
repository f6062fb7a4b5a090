namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class ToolStyleParameters<TTypeName, TData>
    {
        public ToolStyleParameters(TTypeName typeName, TData data)
        {
            TypeName = typeName;
            Data = data;
        }

        public TTypeName TypeName { get; }

        public TData Data { get; }
    }
}
