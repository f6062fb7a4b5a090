using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Tools;
using GarsaVik.Common.Tools.Helpers;

namespace GarsaVik.Common.Tools.Concurrent
{
    /// <summary>
    ///Represents a cached implementation of a ConcurrentDictionary. Items are removed from the cache based on a "least recently used" cache policy.
    /// </summary>
    /// <typeparam name="TKey">The type of key.</typeparam>
    /// <typeparam name="TEntity">The type of entity.</typeparam>
    [Serializable]
    public class ConcurrentCachedDictionary<TKey, TEntity>
    {
        /// <summary>
        /// The read lock lets lookups run together while they update recency; the write lock keeps
        /// trims and clears apart from all other access.
        /// </summary>
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        /// <summary>
        /// Shared access counter. A higher stamp means more recently used, which is what the trim
        /// orders by.
        /// </summary>
        private long _currentHit;
        private readonly int _capacity;
        private readonly int _storageCapacity;
        private readonly ConcurrentDictionary<TKey, Tuple<TEntity, long>> _storage;

        /// <summary>
        ///Initializes a new instance of the <see cref="ConcurrentCachedDictionary&lt;TKey,TEntity&gt;"/> class >.
        /// </summary>
        /// <param name="concurrencyLevel">A positive integer representing an estimated limit on the number of threads that will update the ConcurrentDictionary concurrently.</param>
        /// <param name="capacity">A positive integer representing the capacity of the cache.</param>
        public ConcurrentCachedDictionary(int concurrencyLevel, int capacity)
        {
            _capacity = capacity;
            // The backing dictionary gets room beyond the cache capacity for adds that land before
            // a trim runs. For example, capacity 100 with concurrency level 4 gives 108.
            _storageCapacity = _capacity + concurrencyLevel*2;
            _storage = new ConcurrentDictionary<TKey, Tuple<TEntity, long>>(concurrencyLevel, _storageCapacity);
        }

        /// <summary>
        ///Removes all keys and values from the ConcurrentCachedDictionary.
        /// </summary>
        public void Clear()
        {
            using (SlimLockHelper.ConnectBookmark(_lock, SlimLockMode.Write))
            {
                _storage.Clear();
            }
        }

        /// <summary>
        ///Attempts to get the value from the cache associeted with the specified key.
        /// </summary>
        /// <param name="key">Key of the entity to get.</param>
        /// <param name="entity">The entity.</param>
        /// <returns>true if the object was found; otherwise, false.</returns>
        public bool TryGetValue(TKey key, out TEntity entity)
        {
            using (SlimLockHelper.ConnectBookmark(_lock, SlimLockMode.Read))
            {
                Tuple<TEntity, long> value;
                var found = _storage.TryGetValue(key, out value);
                if (found)
                {
                    // track when the item was last accessed
                    entity = value.Item1;
                    // The recency stamp is replaced only if the entry is unchanged since it was
                    // read. If another thread updated it first, that thread's stamp is kept.
                    _storage.TryUpdate(key, Tuple.Create(entity, Interlocked.Increment(ref _currentHit)), value);
                }
                else
                {
                    entity = default(TEntity);
                }

                return found;
            }
        }

        /// <summary>
        ///Attempts to add a value to the ConcurrentCachedDictionary. Please note that the value won't be updated if the key already exists.
        /// </summary>
        /// <param name="key">The key of the value to add.</param>
        /// <param name="entity">The value to add.</param>
        /// <returns>true if the object was added to the dictionary; otherwise, false.</returns>
        public bool TryAdd(TKey key, TEntity entity)
        {
            using (SlimLockHelper.ConnectBookmark(_lock, SlimLockMode.UpgradeableRead))
            {
                // An existing key keeps its old value and stamp, and false is returned.
                var added = _storage.TryAdd(key, Tuple.Create(entity, Interlocked.Increment(ref _currentHit)));
                // When the spare room is used up, the trim runs on this thread. Otherwise it is
                // queued so the add returns without waiting.
                if (_storageCapacity - (_storage.Count) < 1)
                {
                    // The upgradeable-read lock held here is what allows TrimExcess to take the
                    // write lock on the same thread.
                    TrimExcess();
                }
                else
                {
                    Task.Factory.StartNew(TrimExcess);
                }

                return added;
            }
        }

        /// <summary>
        ///Gets the number of key/value pairs contained in the cache.
        /// </summary>
        public int Count
        {
            get
            {
                using (SlimLockHelper.ConnectBookmark(_lock, SlimLockMode.Read))
                {
                    return _storage.Count;
                }
            }
        }

        private void TrimExcess()
        {
            using (SlimLockHelper.ConnectBookmark(_lock, SlimLockMode.Write))
            {
                // Only the count above capacity is removed. For example, 105 entries with capacity
                // 100 removes the 5 with the lowest stamps.
                var toRemove = _storage.Count - _capacity;
                if (toRemove > 0)
                {
                    // order entries by the tick they were last accessed.
                    var removalList =
                        _storage
                            .OrderBy(x => x.Value.Item2)
                            .Take(toRemove)
                            .Select(x => x.Key)
                            .ToList();
                    foreach (var toRemovekey in removalList)
                    {
                        Tuple<TEntity, long> value;
                        _storage.TryRemove(toRemovekey, out value);
                    }
                }

                // Entries added while this trim ran can leave the cache over capacity, so another
                // trim is queued.
                if (_storage.Count > _capacity)
                    Task.Factory.StartNew(TrimExcess);
            }
        }
    }
}
