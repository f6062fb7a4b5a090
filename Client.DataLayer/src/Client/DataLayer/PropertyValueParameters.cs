namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class PropertyValueParameters<TProperty, TValue>
    {
        public PropertyValueParameters(TProperty property, TValue value)
        {
            Property = property;
            Value = value;
        }

        public TProperty Property { get; }

        public TValue Value { get; }
    }
}
