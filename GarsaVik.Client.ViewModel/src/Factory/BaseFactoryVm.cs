/*
 * Gives view-model factories a shared domain event manager, which subclasses pass in through the
 * protected constructor.
 */
using Model;

namespace GarsaVik.Client.ViewModel.Factory
{
    public abstract class BaseFactoryVm
    {
        protected readonly IEventManager DomainEventManager;

        protected BaseFactoryVm(IEventManager domainEventManager)
        {
            DomainEventManager = domainEventManager;
        }
    }
}
