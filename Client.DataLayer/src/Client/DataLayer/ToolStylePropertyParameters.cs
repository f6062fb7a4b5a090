namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class ToolStylePropertyParameters<TTypeName, TTypeNameProp, TData>
    {
        public ToolStylePropertyParameters(TTypeName typeName, TTypeNameProp typeNameProp, TData data)
        {
            TypeName = typeName;
            TypeNameProp = typeNameProp;
            Data = data;
        }

        public TTypeName TypeName { get; }

        public TTypeNameProp TypeNameProp { get; }

        public TData Data { get; }
    }
}
