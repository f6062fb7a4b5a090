using System;

namespace Model
{
    /// <summary>
    /// Base of the aggregate roots: an entity that holds the domain event manager.
    /// </summary>
    public abstract class AggregateRoot : DomainEntity, IAggregateRoot
    {
        protected AggregateRoot(Guid id, IEventManager domainEventManager, byte[] timestamp = null)
            : base(id, timestamp)
        {
            DomainEvents = domainEventManager;
        }

        protected IEventManager DomainEvents { get; private set; }

        /// <summary>
        /// Cleanup hook for derived types.
        /// </summary>
        protected virtual void HideXmlFile()
        {
        }
    }
}
