/*
 * Abstract base for aggregate roots that are also marshallable entities. It passes the id to
 * MarshallableEntity and keeps an event manager for subclasses.
 */
using System;
using Model;

namespace GarsaVik.Model
{
    public abstract class MarshallableAggregateRoot
        : MarshallableEntity, IAggregateRoot, IIdentifiable
    {
        protected MarshallableAggregateRoot(Guid id, IEventManager domainEventManager)
            : base(id)
        {
            DomainEvents = domainEventManager;
        }

        /// <summary>
        /// Set only by the constructor and readable only by subclasses.
        /// </summary>
        protected IEventManager DomainEvents { get; private set; }
    }
}
