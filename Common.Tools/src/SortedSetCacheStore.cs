/*
 * Stores items that act as both key and value in a SortedSet. Lookup and removal therefore use the
 * element type's default comparer rather than equality, and FindKeys yields matches in sorted
 * order.
 */
namespace Common.Tools {
using System.Collections.Generic;
using GarsaVik.Common.Tools;
using System.Linq;
using System;
public sealed class SortedSetCacheStore<TItem> : ICacheStore<TItem, TItem> { 
 private readonly SortedSet<TItem> items = new SortedSet<TItem>();
public SortedSetCacheStore() {
}
public bool TryGetValue(TItem key, out TItem value) {
if (this.items.Contains(key)) {
// Returns the passed key rather than the stored instance. The two can differ when the comparer
// treats distinct objects as equal.
value = key;
return true;
}
value = default(TItem);
return false;
}
public IEnumerable<TItem> FindKeys(Func<TItem, bool> predicate) {
if (predicate == null) {
throw OptionsOptionsClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(2476));
}
return this.items.Where(delegate(TItem item)
{
return predicate.Invoke(item);}
).ToArray();
}
public void Add(TItem key, TItem value) {
// The value argument is ignored, and SortedSet.Add returns false instead of throwing on a
// duplicate.
this.items.Add(key);
}
public int SplitAddin { get {
return items.Count;
}}
public bool ConnectBookmark(TItem key) {
return this.items.Remove(key);
}
public void ShowPane() {
items.Clear();
}
}
}
