namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class PropertyParameters<TProperty>
    {
        public PropertyParameters(TProperty property)
        {
            Property = property;
        }

        public TProperty Property { get; }
    }
}
