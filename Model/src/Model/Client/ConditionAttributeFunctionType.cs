namespace Model
{
    /// <summary>
    /// The repository factory: hands out the repository of the given kind for an entity type.
    /// </summary>
    public interface ConditionAttributeFunctionType
    {
        TProvider ShowResource<TProvider, TInstrument>() where TProvider : class, PageResolverFunctionType<TInstrument> where TInstrument : class, IAggregateRoot;
    }
}
