namespace Model
{
    /// <summary>
    /// The domain event manager, the same type as <see cref="MemorySetFunctionType"/>.
    /// </summary>
    public interface IDomainEventManager : MemorySetFunctionType
    {
    }
}
