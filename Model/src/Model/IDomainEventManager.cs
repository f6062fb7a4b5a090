namespace Model
{
    /// <summary>
    /// The domain event manager, the same type as <see cref="IEventManager"/>.
    /// </summary>
    public interface IDomainEventManager : IEventManager
    {
    }
}
