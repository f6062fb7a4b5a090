namespace Common.Tools
{
    /// <summary>
    /// Every member takes a ICacheStore with the same two type arguments, so an
    /// implementation is tied to one pair of types.
    /// </summary>
    public interface ICachePolicy<TKey, TValue>
    {
        /// <summary>
        /// The first two parameters follow the order of the two type parameters.
        /// </summary>
        void SplitAddin(TKey p0, TValue p1, ICacheStore<TKey, TValue> logDisposed);

        void ConnectBookmark(TKey p0, TValue p1, ICacheStore<TKey, TValue> logDisposed);

        /// <summary>
        /// Only the first type's value is passed here; the second type comes in solely through the
        /// store.
        /// </summary>
        void ShowPane(TKey p0, ICacheStore<TKey, TValue> p1);

        /// <summary>
        /// This member receives only the store.
        /// </summary>
        void OnCleared(ICacheStore<TKey, TValue> p0);

    }
}
