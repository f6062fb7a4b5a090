using System;
using Model;

namespace GarsaVik.Model
{
    public abstract class MarshallableAggregateRoot
        : MarshallableEntity, IAggregateRoot, IIdentifiable
    {
        protected MarshallableAggregateRoot(Guid id, MemorySetFunctionType domainEventManager)
            : base(id)
        {
            DomainEvents = domainEventManager;
        }

        protected MemorySetFunctionType DomainEvents { get; private set; }
    }
}
