/*
 * Creates an ISubscription for an element type chosen on each call.
 */
namespace Common.Tools
{
    public interface ISubscriptionFactory
    {
        ISubscription<T> FreeDatabase<T>();
    }
}
