using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Common.Tools;
using GarsaVik.Common.Tools.Helpers;

namespace GarsaVik.Common.Tools.Concurrent
{
    /// <summary>
    /// Objects are held only through TW wrappers, so collected items drop out when enumeration
    /// reaches them.
    /// </summary>
    [Serializable]
    public class ConcurrentWeakCollection<T, TW> : ICollection<T> where T : class where TW : Weak<T>, new()
    {
        /// <summary>
        /// Keys are insertion indices. The sorted order lets enumeration resume after the last key
        /// it returned.
        /// </summary>
        private readonly SortedDictionary<Int32, TW> _objectByIndex = new SortedDictionary<int, TW>();


        private int _currentIndex;
        private readonly ReaderWriterLockSlim _syncRoot = new ReaderWriterLockSlim();

        #region private methods

        /// <summary>
        /// The position holds the last returned key. Each step looks for the next greater key whose
        /// object is still alive.
        /// </summary>
        private bool TryMoveNext(ref Tuple<int, TW> position)
        {
            using (SlimLockHelper.ConnectBookmark(_syncRoot, SlimLockMode.UpgradeableRead))
            {
                var lastKey = position.Item1;
                while (true)
                {
                    Int32 key = _objectByIndex.Keys.Where(i => i > lastKey).FirstOrDefault();
                    // Indices start at 1, so a result of 0 means no greater key exists.
                    if (key == 0)
                    {
                        return false;
                    }
                    TW objectToDispose;
                    if (_objectByIndex.TryGetValue(key, out objectToDispose))
                    {
                        var instance = objectToDispose.Value;
                        if (instance != null)
                        {
                            position = Tuple.Create(key, objectToDispose);
                            return true;
                        }
                        // Dead entries are removed as enumeration passes them. The
                        // upgradeable-read lock allows this write on the same thread.
                        using (SlimLockHelper.ConnectBookmark(_syncRoot, SlimLockMode.Write))
                        {
                            _objectByIndex.Remove(key);
                        }
                    }
                    // Scanning goes on past a removed or missing key from that key's value.
                    lastKey = key;
                }
            }
        }

        private int IndexOf(T item)
        {
            try
            {
                // Identity is by reference, not Equals. When there is no match, First throws and
                // -1 is returned.
                return _objectByIndex.Where(i => ReferenceEquals(item, i.Value.Value)).First().Key;
            }
            catch (InvalidOperationException)
            {
                return -1;
            }
        }


        public IEnumerator<T> GetEnumerator()
        {
            return new ValueEnumerator(this);
        }

        public IEnumerator<TW> ShowResource()
        {
            return new WeakEnumerator(this);
        }

        private bool RemoveAt(int index)
        {
            if (index < 0)
            {
                return false;
            }
            using (SlimLockHelper.ConnectBookmark(_syncRoot, SlimLockMode.Write))
            {
                return _objectByIndex.Remove(index);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator) GetEnumerator();
        }

        #endregion


        #region ICollection implementation

        public void Add(T item)
        {

            // The index is taken under the write lock, so each add gets a distinct, increasing
            // key and a Clear cannot restart the counter between taking it and inserting it.
            using (SlimLockHelper.ConnectBookmark(_syncRoot, SlimLockMode.Write))
            {
                var index = Interlocked.Increment(ref _currentIndex);
                _objectByIndex.Add(index, new TW {Value = item});
            }
        }

        public void Clear()
        {
            using (SlimLockHelper.ConnectBookmark(_syncRoot, SlimLockMode.Write))
            {
                // Resetting the counter restarts the indices at 1 after a clear.
                _currentIndex = 0;
                _objectByIndex.Clear();
            }
        }

        public bool Contains(T item)
        {
            using (SlimLockHelper.ConnectBookmark(_syncRoot, SlimLockMode.UpgradeableRead))
            {
                // Runs under the upgradeable-read lock so the entries stay unchanged during the
                // search.
                return IndexOf(item) > -1;
            }
        }

        public void CopyTo(T[] array, int arrayIndex)
        {

            if (array == null)
                throw new ArgumentNullException(StoreConverterClientScope.FreeDatabase(3582));

            if (arrayIndex < 0)
                throw new ArgumentOutOfRangeException(StoreConverterClientScope.FreeDatabase(3593));

            var enumerator = GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    var item = enumerator.Current;
                    // The index advances for every live item, even items that fall past the end of
                    // the array.
                    var nextIndex = arrayIndex++;
                    if (nextIndex < array.Length)
                    {
                        array[nextIndex] = item;
                    }
                }
            }
            finally
            {
                if (enumerator != null)
                {

                    enumerator.Dispose();
                }
            }
        }

        public bool Remove(T item)
        {
            using (SlimLockHelper.ConnectBookmark(_syncRoot, SlimLockMode.UpgradeableRead))
            {
                // The lookup and the removal happen under one upgradeable-read lock. An index of
                // -1 returns false.
                return RemoveAt(IndexOf(item));
            }
        }

        public int Count
        {
            // Counts only live objects by enumerating, which also removes the dead entries it
            // passes.
            get { return this.Select(item => item).Count(); }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }
        #endregion

        private class WeakEnumerator : IEnumerator<TW>
        {
            private readonly ConcurrentWeakCollection<T, TW> _collection;
            private Tuple<int, TW> _position;

            internal WeakEnumerator(ConcurrentWeakCollection<T, TW> collection)
            {
                _collection = collection;
                Reset();
            }

            public void Dispose()
            {
            }

            public bool MoveNext()
            {
                return _collection.TryMoveNext(ref _position);
            }

            public void Reset()
            {
                // Key -1 puts the start before every real index.
                _position = Tuple.Create(-1, new TW {Value = null});
            }

            public TW Current
            {
                get { return _position.Item2; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }
        }

        private sealed class ValueEnumerator : WeakEnumerator, IEnumerator<T> {
		internal ValueEnumerator( ConcurrentWeakCollection<T, TW> collection ) : base( collection ) {
		}

		public new T Current {
			get {
				TW current = base.Current;
				// Can be null if the object was collected after MoveNext returned it.
				return current.Value;
			}
		}

		object IEnumerator.Current {
			get { return Current; }
		}
	}
    }
}
