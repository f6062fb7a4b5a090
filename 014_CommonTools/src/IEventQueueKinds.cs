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
        /// The int parameter selects which IEventQueueFactoryProvider is returned; its valid range is
        /// not fixed by this contract.
        /// </summary>
        IEventQueueFactoryProvider SortProcess(int versionList);
    }
}
