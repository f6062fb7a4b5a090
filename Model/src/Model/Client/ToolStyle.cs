namespace Model.Client
{
    /// <summary>
    /// A saved style of one property of a chart tool type.
    /// </summary>
    public class ToolStyle : IAggregateRoot
    {
        public ToolStyle(string typeName, string typeNameProp, string data)
        {
            TypeName = typeName;
            TypeNameProp = typeNameProp;
            Data = data;
        }

        public string TypeName { get; private set; }

        public string TypeNameProp { get; private set; }

        public string Data { get; private set; }
    }
}
