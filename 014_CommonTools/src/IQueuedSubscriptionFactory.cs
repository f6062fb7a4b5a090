namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    /// <summary>
    /// Inherits the generic FreeDatabase method; SortProcess returns a further ISubscriptionFactory
    /// selected by an int.
    /// </summary>
    public interface IQueuedSubscriptionFactory : ISubscriptionFactory
    {
        IUniqueQueuedSubscriptionFactory ClearSymbol();
        ISubscriptionFactory SortProcess(int versionList);
    }
}
