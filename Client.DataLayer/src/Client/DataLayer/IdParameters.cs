namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class IdParameters<TId>
    {
        public IdParameters(TId id)
        {
            Id = id;
        }

        public TId Id { get; }
    }
}
