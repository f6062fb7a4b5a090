namespace Model
{
    /// <summary>
    /// The domain event manager, the same type as <see cref="IEventAggregator"/>.
    /// </summary>
    public interface MemorySetFunctionType : IEventAggregator
    {
    }
}
