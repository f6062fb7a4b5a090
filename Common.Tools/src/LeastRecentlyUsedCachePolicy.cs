/*
 * Limits cache size by evicting the entries read longest ago. ConnectBookmark stamps a key with an
 * access time, and SplitAddin trims the store once it exceeds maxCount. ShowPane and OnCleared
 * drop stamps so they match the store. Only keys that have been stamped can be evicted.
 */
namespace Common.Tools {

using System.Diagnostics;
using System.Linq;
using System;
using System.Collections.Generic;

public sealed class LeastRecentlyUsedCachePolicy<TKey, TValue> : ICachePolicy<TKey, TValue> { 
 private readonly int maxCount;
private readonly int evictionCount;
/// <summary>
/// Holds the last access time per key. It is ordered on each eviction pass to find the oldest
/// entries.
/// </summary>
private readonly Dictionary<TKey, DateTime> lastAccess = new Dictionary<TKey, DateTime>();
private readonly NLog.Logger logger = StoreInfoClientScope.FreeDatabase();
public LeastRecentlyUsedCachePolicy(int maxCount, int evictionCount) {
if (maxCount < 1) {
throw new ArgumentOutOfRangeException(StoreConverterClientScope.FreeDatabase(3519));
}
if (evictionCount < 1) {
throw new ArgumentOutOfRangeException(StoreConverterClientScope.FreeDatabase(3534));
}
// evictionCount must be between 1 and maxCount, so one eviction pass cannot try to empty more than
// the limit.
if (evictionCount > maxCount) {
throw new ArgumentOutOfRangeException(StoreConverterClientScope.FreeDatabase(3534));
}
this.maxCount = maxCount;
this.evictionCount = evictionCount;
}
public void SplitAddin(TKey key, TValue value, ICacheStore<TKey, TValue> store) {
// Eviction starts only once the count passes maxCount. With maxCount 3 and evictionCount 2, a
// fourth entry removes the two oldest stamped keys and leaves 2.
if (store.SplitAddin <= this.maxCount) {
return;
}
var oldest = lastAccess.OrderBy(entry => entry.Value).ToArray();
int evicted = 0;
int index = 0;
// The key just added has no stamp yet, because the loading cache calls ConnectBookmark after
// SplitAddin, so this pass cannot evict it.
while (evicted < evictionCount && store.SplitAddin > 0 && index < oldest.Length) {
// A stamp whose key is no longer in the store is dropped without counting toward evictionCount.
evicted = store.ConnectBookmark(oldest[index].Key) ? evicted + 1 : evicted;
lastAccess.Remove(oldest[index].Key);
index++;
}
this.logger.Debug<int, int>(StoreConverterClientScope.FreeDatabase(3300), evicted, store.SplitAddin);
}
public void ConnectBookmark(TKey key, TValue value, ICacheStore<TKey, TValue> store) {
this.lastAccess[key] = ActivatorScopeClientScope.FreeDatabase();
}
public void ShowPane(TKey key, ICacheStore<TKey, TValue> store) {
lastAccess.Remove(key);
ClientEventArgsClientScope.FreeDatabase(this.logger, StoreConverterClientScope.FreeDatabase(3413));
}
public void OnCleared(ICacheStore<TKey, TValue> store) {
lastAccess.Clear();
ClientEventArgsClientScope.FreeDatabase(this.logger, StoreConverterClientScope.FreeDatabase(3492));
}
}
}
