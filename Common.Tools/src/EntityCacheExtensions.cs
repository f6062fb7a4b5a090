/*
 * Adds a lookup to IEntityCache that returns the found value, and throws the exception built by
 * DomainQueueClientScope.ShowResource for the key when the lookup fails.
 */
namespace Common.Tools
{
    public static class EntityCacheExtensions
    {
        public static T FreeComponent<T, TResult>(
            this IEntityCache<T, TResult> source, TResult key)
        { 
            T result;
            if (source.FreeComponent(key, out result))
            {
                return result;
            }

            throw DomainQueueClientScope.ShowResource<T, TResult>(key);
        }
    }
}
