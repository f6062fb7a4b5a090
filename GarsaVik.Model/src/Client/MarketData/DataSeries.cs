/*
 * Stores a sparse series of values by integer index as a set of index ranges, each mapped to the
 * offset of its values in one flat item list kept in range order. SetRange merges a written range
 * with any stored range it overlaps or touches, drops the ranges it covers and shifts the offsets
 * of later ranges; the indexer writes through it one value at a time. Reads through the indexer or
 * GetRange return DefaultValue for indexes no range covers. One ReaderWriterLockSlim guards the
 * items, the range map and the lookup cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Programming;

namespace GarsaVik.Model.Client.MarketData
{
    public class DataSeries<T> : ISeries<T>
    {
        /// <summary>
        /// A double or float series uses NaN as its default, so an unset point reads as NaN rather
        /// than 0; other types use default(T).
        /// </summary>
        public DataSeries()
        {
            if (typeof(T) == typeof(double))
            {
                _default = (T)(object)double.NaN;
            }
            else if (typeof(T) == typeof(float))
            {
                _default = (T)(object)float.NaN;
            }
            else
            {
                _default = default(T);
            }
        }

        public T this[int index]
        {
            get { return GetValue(index); }
            set { SetValue(index, value); }
        }

        /// <summary>
        /// Combines the first and last stored keys, which are the lowest and highest by From; an
        /// empty series gives IndexRange.Empty.
        /// </summary>
        public IndexRange Range
        {
            get
            {
                try
                {
                    LockRead(true);
                    if (_ranges.Count == 0)
                    {
                        return IndexRange.Empty;
                    }
                    return _ranges.Keys[0].Expand(_ranges.Keys[_ranges.Count - 1]);
                }
                finally
                {
                    LockRead(false);
                }
            }
        }

        public T DefaultValue
        {
            get { return _default; }
        }

        public void Clear()
        {
            // One write lock covers the items, the ranges and the cache, so no reader sees ranges
            // without items.
            LockWrite(true);
            Items.Clear();
            _ranges.Clear();
            _lastIndexFrom = 0;
            LockWrite(false);
        }

        private T GetValue(int index)
        {
            try
            {
                // A read updates the lookup cache below, so readers take the write lock and never
                // search from a range position another reader is writing.
                LockWrite(true);
                if (_ranges.Count > 0)
                {
                    int indexOfRange;
                    // _lastIndex and _lastIndexFrom cache the previous lookup. Forward reads
                    // search from the cached range and backward reads search below it. The first
                    // read, and the first after a write, searches everything.
                    if (_lastIndex == 0)
                    {
                        // The binary search returns the position of the last key whose From is at
                        // or below index, or the first position searched; the scan below still
                        // checks inclusion.
                        indexOfRange = GetRangeByIndex(index, 0, _ranges.Count);
                        if (indexOfRange == -1)
                        {
                            return DefaultValue;
                        }
                        _lastIndexFrom = indexOfRange;
                    }
                    else
                    {
                        if (_lastIndex <= index)
                        {
                            indexOfRange = GetRangeByIndex(index, _lastIndexFrom, _ranges.Count);
                            if (indexOfRange == -1)
                            {
                                return DefaultValue;
                            }
                            _lastIndexFrom = indexOfRange;
                        }
                        if (_lastIndex > index)
                        {
                            // Clamps the cached range position to the range count.
                            if (_lastIndexFrom > _ranges.Count)
                            {
                                _lastIndexFrom = _ranges.Count;
                            }
                            indexOfRange = GetRangeByIndex(index, 0, _lastIndexFrom);
                            if (indexOfRange == -1)
                            {
                                return DefaultValue;
                            }
                            _lastIndexFrom = indexOfRange;
                        }
                    }
                    if (Items.Count > 0)
                    {
                        // Scans at most four keys onward from the position found above, which the
                        // binary search leaves on the key whose From is nearest below index.
                        var searchItteration = 0;
                        for (var i = _lastIndexFrom; i < _ranges.Count; i++)
                        {
                            if (searchItteration > 3)
                            {
                                break;
                            }
                            if (_ranges.Keys[i].IsIncludes(index))
                            {
                                _lastIndex = index;
                                // Example: a key with From 10 stored at offset 5 maps index 12 to
                                // Items[5 + 2], that is Items[7].
                                var localIndex = _ranges.Values[i] + (index - _ranges.Keys[i].From);
                                if (Items.Count > localIndex)
                                {
                                    return Items[localIndex];
                                }
                            }
                            searchItteration++;
                        }
                    }
                }
                // The index is recorded even on a miss, so the next read's direction test is made
                // against this one.
                _lastIndex = index;
                return DefaultValue;
            }
            finally
            {
                LockWrite(false);
            }
        }

        /// <summary>
        /// Negative indexes are written at 0. The value goes through a per-thread one-element array
        /// whose contents List.InsertRange and AddRange copy, so the buffer is reused instead of
        /// allocating on each write.
        /// </summary>
        private void SetValue(int index, T val)
        {
            var transformedIndex = index < 0 ? 0 : index;
            var indexRange = IndexRange.FromIndex(transformedIndex);
            _singleItemArr.Value[0] = val;
            SetRange(indexRange, _singleItemArr.Value);
        }

        /// <summary>
        /// Chooses one of four cases by whether a stored key starts before the write and whether
        /// one ends after it. Keys between those two neighbours are removed with their items. The
        /// write is merged with any neighbour it overlaps or touches (IsIncludes of From-1 or
        /// To+1), and later offsets are shifted by the net change in item count. Shifts are
        /// computed from range lengths, so values is expected to hold range.Length items.
        /// </summary>
        public void SetRange(IndexRange range, IEnumerable<T> values)
        {
            try
            {
                LockWrite(true);
                // A write can merge or remove ranges, so the cached range position is dropped.
                _lastIndex = 0;
                var lessRange = IndexRange.Empty;
                var lessRangeStartValue = 0;
                var wasFoundLess = false;

                var greateRange = IndexRange.Empty;
                var greateRangeStartValue = 0;
                var wasFoundGreate = false;

                foreach (var r in _ranges)
                {
                    // When one stored key includes the whole write, the values overwrite its items
                    // in place and no key or offset changes; a start past the end of Items writes
                    // nothing.
                    if (r.Key.IsIncludes(range))
                    {
                        var innerValue = r.Value + (range.From - r.Key.From);
                        if (innerValue >= Items.Count)
                        {
                            return;
                        }
                        Items.RemoveRange(innerValue, values.Count());
                        Items.InsertRange(innerValue, values);
                        return;
                    }

                    // Keys iterate in From order, so lessRange ends up as the last key starting
                    // before range.From and greateRange as the first key ending after range.To.
                    if (r.Key.From < range.From)
                    {
                        wasFoundLess = true;
                        lessRange = r.Key;
                        lessRangeStartValue = r.Value;
                    }
                    if (r.Key.To > range.To && !wasFoundGreate)
                    {
                        wasFoundGreate = true;
                        greateRange = r.Key;
                        greateRangeStartValue = r.Value;
                    }
                }

                var resultRange = IndexRange.Empty;

                // No key starts before the write and none ends after it, so every stored key lies
                // within it, or there are none, and the whole store is replaced.
                if (!wasFoundLess && !wasFoundGreate)
                {
                    Items.Clear();
                    _ranges.Clear();
                    _lastIndexFrom = 0;

                    Items.AddRange(values);
                    _ranges.Add(range, 0);
                }
                else if (wasFoundLess && !wasFoundGreate)
                {
                    // Every key after lessRange starts at or after range.From and ends at or
                    // before range.To, so it is removed. RemoveRangeExactMatch leaves offsets
                    // alone, so this loop lowers the later offsets itself.
                    var lessIndex = _ranges.IndexOfKey(lessRange);
                    while (_ranges.Count > lessIndex + 1)
                    {
                        var removingRange = _ranges.Keys[lessIndex + 1];
                        RemoveRangeExactMatch(removingRange);
                        for (var r = lessIndex + 1; r < _ranges.Count; r++)
                        {
                            _ranges[_ranges.Keys[r]] = _ranges[_ranges.Keys[r]] - removingRange.Length;
                        }
                        greateRangeStartValue -= removingRange.Length;
                    }

                    // lessRange overlaps or touches the write: its items from range.From on are
                    // cut and the values appended, which works because lessRange is now the last
                    // key. Example: [0..9] at offset 0 and a write of [5..14] keep 5 items and
                    // append 10, giving [0..14] over 15 items.
                    if (lessRange.IsIncludes(range.From - 1))
                    {
                        var removeFrom = lessRangeStartValue + range.From - lessRange.From;
                        if (removeFrom >= 0 && removeFrom < Items.Count)
                        {
                            Items.RemoveRange(removeFrom, Items.Count - removeFrom);
                        }
                        resultRange = lessRange.Expand(range);

                        // The old key is removed before the merged one is added, because keys
                        // compare by From alone and SortedList.Add throws on a duplicate key.
                        _ranges.Remove(lessRange);
                        Items.AddRange(values);
                        _ranges.Add(resultRange, lessRangeStartValue);
                    }
                    else
                    {
                        // Not touching: the values go at the end of Items as a new last key.
                        var tmpVal = Items.Count;
                        Items.AddRange(values);
                        resultRange = range;
                        _ranges.Add(resultRange, tmpVal);
                    }
                }
                else if (!wasFoundLess && wasFoundGreate)
                {
                    // No key starts before range.From, and greateRange is the first to end after
                    // range.To, so every key before it is covered and removed. The shift loop
                    // starts at greateRange itself, which leaves it at offset 0.
                    var greatIndex = _ranges.IndexOfKey(greateRange);
                    while (greatIndex - 1 >= 0)
                    {
                        var removingRange = _ranges.Keys[greatIndex - 1];
                        RemoveRangeExactMatch(removingRange);
                        greatIndex--;
                        for (var r = greatIndex; r < _ranges.Count; r++)
                        {
                            _ranges[_ranges.Keys[r]] = _ranges[_ranges.Keys[r]] - removingRange.Length;
                        }
                        greateRangeStartValue -= removingRange.Length;
                    }
                    int offset;
                    // greateRange overlaps or touches the write: its overlapped head is dropped,
                    // the values go in front, and later offsets grow by greateRange.From -
                    // range.From. Example: [10..19] and a write of [5..12] drop 3 items, insert 8,
                    // and give [5..19] with a shift of 5.
                    if (greateRange.IsIncludes(range.To + 1))
                    {
                        offset = greateRange.From - range.From;
                        var needRemoveLength = range.To + 1 - greateRange.From;
                        if (needRemoveLength > 0)
                        {
                            Items.RemoveRange(0, needRemoveLength);
                        }
                        resultRange = greateRange.Expand(range);
                        Items.InsertRange(0, values);

                        _ranges.Remove(greateRange);
                        _ranges.Add(resultRange, 0);
                    }
                    else
                    {
                        // Not touching: the new key goes first and later offsets grow by its
                        // length.
                        offset = range.Length;
                        resultRange = range;
                        Items.InsertRange(0, values);
                        _ranges.Add(resultRange, 0);
                    }
                    greatIndex = _ranges.IndexOfKey(resultRange);
                    for (var r = greatIndex + 1; r < _ranges.Count; r++)
                    {
                        _ranges[_ranges.Keys[r]] = _ranges[_ranges.Keys[r]] + offset;
                    }
                }
                else
                {
                    var offsetRange = 0;
                    var lessIndex = _ranges.IndexOfKey(lessRange);
                    var greatIndex = _ranges.IndexOfKey(greateRange);
                    // Removes every key strictly between lessRange and greateRange; each removal
                    // also lowers the offsets from greateRange on.
                    while (greatIndex - 1 > lessIndex)
                    {
                        var removingRange = _ranges.Keys[lessIndex + 1];
                        RemoveRangeExactMatch(removingRange);
                        greatIndex--;
                        for (var r = greatIndex; r < _ranges.Count; r++)
                        {
                            _ranges[_ranges.Keys[r]] = _ranges[_ranges.Keys[r]] - removingRange.Length;
                        }
                        greateRangeStartValue -= removingRange.Length;
                    }
                    if (lessRange.IsIncludes(range.From - 1) || greateRange.IsIncludes(range.To + 1))
                    {
                        if (lessRange.IsIncludes(range.From - 1) && greateRange.IsIncludes(range.To + 1))
                        {
                            // Both neighbours touch: the items from range.From in lessRange to
                            // range.To in greateRange are replaced, all three become one key, and
                            // the shift is the gap length. Example: [0..9] at 0 and [20..29] at
                            // 10, with a write of [5..24], remove items 5 to 14, insert 20 and
                            // shift later offsets by 10.
                            offsetRange = greateRange.From - (lessRange.To + 1);

                            var start = lessRangeStartValue + range.From - lessRange.From;
                            var end = greateRangeStartValue + range.To - greateRange.From;
                            if (end - start >= 0)
                            {
                                Items.RemoveRange(start, end - start + 1);
                            }
                            resultRange = greateRange.Expand(lessRange);
                            Items.InsertRange(start, values);

                            _ranges.Remove(lessRange);
                            _ranges.Remove(greateRange);
                            _ranges.Add(resultRange, lessRangeStartValue);
                        }
                        else if (lessRange.IsIncludes(range.From - 1))
                        {
                            // Only lessRange touches: its tail from range.From up to greateRange's
                            // offset is replaced, and later keys, greateRange included, shift by
                            // how far the write reaches past lessRange.To.
                            offsetRange = range.To - lessRange.To;

                            var start = lessRangeStartValue + range.From - lessRange.From;
                            if (greateRangeStartValue - start > 0)
                            {
                                Items.RemoveRange(start, greateRangeStartValue - start);
                            }

                            resultRange = lessRange.Expand(range);
                            Items.InsertRange(start, values);

                            _ranges.Remove(lessRange);
                            _ranges.Add(resultRange, lessRangeStartValue);
                        }
                        else if (greateRange.IsIncludes(range.To + 1))
                        {
                            // Only greateRange touches: its overlapped head is replaced at its own
                            // offset, and the merged key keeps that offset.
                            offsetRange = greateRange.From - range.From;
                            var needRemoveLength = range.To - greateRange.From + 1;
                            if (needRemoveLength > 0)
                            {
                                Items.RemoveRange(greateRangeStartValue, needRemoveLength);
                            }
                            resultRange = greateRange.Expand(range);
                            Items.InsertRange(greateRangeStartValue, values);

                            _ranges.Remove(greateRange);
                            _ranges.Add(resultRange, greateRangeStartValue);
                        }
                    }
                    else
                    {
                        // Neither neighbour touches: the values go between the two neighbours'
                        // items as a new key.
                        offsetRange = range.Length;
                        resultRange = range;
                        Items.InsertRange(greateRangeStartValue, values);
                        _ranges.Add(resultRange, greateRangeStartValue);
                    }
                    // Shifts every key after the written one by the net change in item count; keys
                    // before it keep their offsets.
                    var index = _ranges.IndexOfKey(resultRange);
                    for (var r = index + 1; r < _ranges.Count; r++)
                    {
                        _ranges[_ranges.Keys[r]] = _ranges[_ranges.Keys[r]] + offsetRange;
                    }
                }
            }
            finally
            {
                LockWrite(false);
            }
        }

        /// <summary>
        /// A stored key that includes the whole request is sliced directly. Otherwise keys are
        /// walked in From order: the gap before each overlapping key is filled with the default,
        /// the overlapping items are copied, and the walk stops at the first key starting after
        /// range.To.
        /// </summary>
        public T[] GetRange(IndexRange range)
        {
            try
            {
                LockRead(true);
                if (_ranges.Count == 0)
                {
                    // With nothing stored, the request is answered with range.Length default
                    // values.
                    return Enumerable.Repeat(_default, range.Length).ToArray();
                }
                var resultList = new List<T>();
                for (var i = 0; i < _ranges.Count; i++)
                {
                    var currentRange = _ranges.Keys[i];

                    if (currentRange.IsIncludes(range))
                    {
                        return Items.GetRange(_ranges[currentRange] + range.From - currentRange.From, range.Length).ToArray();
                    }
                    if (currentRange.To >= range.From)
                    {
                        if (currentRange.From > range.To)
                        {
                            break;
                        }
                        if (currentRange.From > range.From)
                        {
                            resultList.AddRange(Enumerable.Repeat(_default, currentRange.From - (range.From + resultList.Count)));
                        }
                        if (range.IsIncludes(currentRange))
                        {
                            resultList.AddRange(Items.GetRange(_ranges[currentRange], currentRange.Length));
                        }
                        else if (range.IsIncludes(currentRange.From))
                        {
                            resultList.AddRange(Items.GetRange(_ranges[currentRange], range.To - currentRange.From + 1));
                        }
                        else if (range.IsIncludes(currentRange.To))
                        {
                            resultList.AddRange(Items.GetRange(_ranges[currentRange] + range.From - currentRange.From, currentRange.To - range.From + 1));
                        }
                    }
                }
                // Pads the tail: To - (From + count - 1) equals To - From + 1 - count, so with
                // From 3, To 9 and 5 values gathered it adds 2.
                resultList.AddRange(Enumerable.Repeat(_default, range.To - (range.From + resultList.Count - 1)));
                return resultList.ToArray();
            }
            finally
            {
                LockRead(false);
            }
        }

        /// <summary>
        /// Removes the key and its items but leaves later offsets unchanged, because the SetRange
        /// loops shift them. The comparer looks at From only, so any key with the same From
        /// matches.
        /// </summary>
        private void RemoveRangeExactMatch(IndexRange range)
        {
            var rangeIndex = _ranges.IndexOfKey(range);
            if (rangeIndex >= 0)
            {
                var startIndex = _ranges[range];
                _ranges.RemoveAt(rangeIndex);
                Items.RemoveRange(startIndex, range.Length);
            }
        }

        /// <summary>
        /// Gaps in the requested range come back as DefaultValue, and ImportRange passes the whole
        /// array to SetRange, so importing stores those defaults as real values.
        /// </summary>
        public SeriesRange<T> ExportRange(IndexRange range)
        {
            var values = GetRange(range);
            return new SeriesRange<T>(range, values);
        }

        public void ImportRange(SeriesRange<T> seriesRange)
        {
            SetRange(seriesRange.Range, seriesRange.Values);
        }

        /// <summary>
        /// Binary search over key positions from..to for the last key whose From is at or below
        /// seekingIndex; if all are above, it returns from. Example: Froms 0, 10, 20, 30 and index
        /// 25 narrow 0..4 to 2..4 and then 2..3, returning 2.
        /// </summary>
        private int GetRangeByIndex(int seekingIndex, int from, int to)
        {
            if (from > to)
            {
                throw new ArgumentException("Invalid parameters: 'from' value cannot be less than 'to'");
            }
            if (from == to)
            {
                return from;
            }
            var middle = from + (to - from) / 2;
            if (middle == from)
            {
                return from;
            }
            if (middle >= _ranges.Count)
            {
                return -1;
            }
            var middleFrom = _ranges.Keys[middle].From;
            if (middleFrom == seekingIndex)
            {
                return middle;
            }
            if (_ranges.Keys.Count > middle)
            {
                if (_ranges.Keys[middle].From > seekingIndex)
                {
                    return GetRangeByIndex(seekingIndex, from, middle);
                }
            }
            return GetRangeByIndex(seekingIndex, middle, to);
        }

        /// <summary>
        /// Clears only the range map under the write lock; Items is cleared separately by
        /// ThreadSafeClearItems.
        /// </summary>
        private void ThreadSafeClear()
        {
            LockWrite(true);
            _ranges.Clear();
            LockWrite(false);
        }

        private void ThreadSafeClearItems()
        {
            LockWrite(true);
            Items.Clear();
            LockWrite(false);
        }

        /// <summary>
        /// The held checks turn a nested call on the same thread into a no-op, since a
        /// ReaderWriterLockSlim by default throws on recursive entry; -1 waits without a timeout.
        /// The lock is released only if this thread holds it.
        /// </summary>
        private void LockRead(bool isTryRead)
        {
            if (isTryRead)
            {
                if (!_rwLockSlim.IsReadLockHeld)
                {
                    _rwLockSlim.TryEnterReadLock(-1);
                }
            }
            else
            {
                if (_rwLockSlim.IsReadLockHeld)
                {
                    _rwLockSlim.ExitReadLock();
                }
            }
        }

        /// <summary>
        /// Same pattern for the write lock. With the default recursion policy, a thread already
        /// holding the plain read lock gets an exception here instead of an upgrade.
        /// </summary>
        private void LockWrite(bool isTryWrite)
        {
            if (isTryWrite)
            {
                if (!_rwLockSlim.IsWriteLockHeld)
                {
                    _rwLockSlim.TryEnterWriteLock(-1);
                }
            }
            else
            {
                if (_rwLockSlim.IsWriteLockHeld)
                {
                    _rwLockSlim.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// Orders keys by From alone, so two ranges with the same From count as one key.
        /// </summary>
        private class IndexRangeComparer : IComparer<IndexRange>
        {
            public int Compare(IndexRange x, IndexRange y)
            {
                return x.From.CompareTo(y.From);
            }
        }

        /// <summary>
        /// All stored values, with each key's slice laid end to end in key order; _ranges maps each
        /// key to the start of its slice.
        /// </summary>
        protected readonly List<T> Items = new List<T>();
        /// <summary>
        /// One per thread, so concurrent SetValue calls do not share the buffer, which is filled
        /// before SetRange takes the lock.
        /// </summary>
        private readonly ThreadLocal<T[]> _singleItemArr = new ThreadLocal<T[]>(() => new T[1]);
        private readonly SortedList<IndexRange, int> _ranges = new SortedList<IndexRange, int>(new IndexRangeComparer());
        private readonly ReaderWriterLockSlim _rwLockSlim = new ReaderWriterLockSlim();
        private const int SearchDepth = 3;
        private int _lastIndex;
        /// <summary>
        /// A position in _ranges, not in Items.
        /// </summary>
        private int _lastIndexFrom;
        private readonly T _default;
    }
}
