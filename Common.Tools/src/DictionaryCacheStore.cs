/*
 * Backs the loading cache with a Dictionary, so key lookups use the key type's default equality
 * comparer.
 */
namespace Common.Tools {
using System.Collections.Generic;
using GarsaVik.Common.Tools;
using System.Linq;
using System;
public sealed class DictionaryCacheStore<TKey, TValue> : ICacheStore<TKey, TValue> { 
 private readonly Dictionary<TKey, TValue> items = new Dictionary<TKey, TValue>();
public DictionaryCacheStore() {
}
public bool TryGetValue(TKey key, out TValue value) {
return this.items.TryGetValue(key, out value);
}
public IEnumerable<TKey> FindKeys(Func<TValue, bool> predicate) {
if (predicate == null) {
throw OptionsOptionsClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(2476));
}
// Matches are copied into an array, so the loading cache can remove those keys while it walks the
// result without breaking a live dictionary enumerator.
return this.items.Where(delegate(KeyValuePair<TKey, TValue> pair)
{
return predicate.Invoke(pair.Value);}
).Select(pair => pair.Key).ToArray();
}
public void Add(TKey key, TValue value) {
// Dictionary.Add throws on a duplicate key, which is why the loading cache removes a key before
// re-adding it.
this.items.Add(key, value);
}
public int SplitAddin { get {
return items.Count;
}}
public bool ConnectBookmark(TKey key) {
// Returns false when the key is absent, and callers use that to decide whether to notify the
// policy.
return this.items.Remove(key);
}
public void ShowPane() {
items.Clear();
}
}
}
