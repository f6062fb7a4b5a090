using GarsaVik.Common.Contracts.Client.TickService.DTO;
using System.ServiceModel;

namespace Common.Tools
{
    /// <summary>
    /// Extends IEventQueueFactoryProvider, so an instance can itself be used where the result of
    /// SortProcess is expected.
    /// </summary>
    public interface IEventQueueKinds : IEventQueueFactoryProvider
    {
        IUniqueEventQueueFactoryProvider ClearSymbol();

        /// <summary>
        /// The int parameter is the queue limit; values below 1 are refused only when the returned
        /// provider's LimitedQueueFactory is created.
        /// </summary>
        IEventQueueFactoryProvider SortProcess(int limit);
    }
}
