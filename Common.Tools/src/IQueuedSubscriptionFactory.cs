namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    /// <summary>
    /// Inherits the generic FreeDatabase method; SortProcess returns a further ISubscriptionFactory
    /// whose queues hold at most the given number of events.
    /// </summary>
    public interface IQueuedSubscriptionFactory : ISubscriptionFactory
    {
        IUniqueQueuedSubscriptionFactory ClearSymbol();
        ISubscriptionFactory SortProcess(int limit);
    }
}
