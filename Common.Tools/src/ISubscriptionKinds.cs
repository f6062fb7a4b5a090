using System.ComponentModel.Composition;
using System.Windows;

namespace Common.Tools
{
    /// <summary>
    /// Implementers must also satisfy ISubscriptionFactory, so an instance can be passed wherever
    /// a subscription factory is expected.
    /// </summary>
    public interface ISubscriptionKinds : ISubscriptionFactory
    {
        /// <summary>
        /// Returns the base factory type, so callers cannot assume the result is itself an
        /// ISubscriptionKinds.
        /// </summary>
        ISubscriptionFactory ShowResource();

        ISubscriptionFactory SplitAddin();
        
        /// <summary>
        /// This is the only member here that yields the factory of queued subscriptions.
        /// </summary>
        IQueuedSubscriptionFactory ConnectBookmark();
    }
    
}
