/*
 * Implements a read-through cache. On a miss the loader is asked for the key, and every pair it
 * returns is stored. A ReaderWriterLockSlim lets hits run under an upgradeable read and upgrades
 * to a write lock for loading, removal and clearing. The policy is told after each store change,
 * and it may evict further entries inside those calls.
 */
namespace Common.Tools {
using System.Collections.Generic;
using GarsaVik.Common.Tools;
using GarsaVik.Common.Tools.Helpers;
using System.Threading;
using System;
public sealed class LoadingCache<TKey, TValue> : ICache<TKey, TValue> where TKey : IEquatable<TKey> { 
 private readonly ICacheStore<TKey, TValue> store;
private readonly ICacheLoader<TKey, TValue> loader;
private readonly ICachePolicy<TKey, TValue> policy;
public LoadingCache(ICacheLoader<TKey, TValue> loader, ICachePolicy<TKey, TValue> policy) : this(loader, policy, new DictionaryCacheStore<TKey, TValue>()) {
}
 /// <summary>
 /// A single lock guards both the store and the policy, so policy state such as access stamps is
 /// changed only while it is held.
 /// </summary>
 private readonly ReaderWriterLockSlim syncLock = new ReaderWriterLockSlim();
private readonly NLog.Logger logger = StoreInfoClientScope.FreeDatabase();
public LoadingCache(ICacheLoader<TKey, TValue> loader, ICachePolicy<TKey, TValue> policy, ICacheStore<TKey, TValue> store) {
if (loader == null) {
throw new ArgumentNullException(StoreConverterClientScope.FreeDatabase(3126));
}
if (policy == null) {
throw new ArgumentNullException(StoreConverterClientScope.FreeDatabase(3151));
}
if (store == null) {
throw new ArgumentNullException(StoreConverterClientScope.FreeDatabase(3168));
}
this.loader = loader;
this.policy = policy;
this.store = store;
}
/// <summary>
/// Notifies the policy only when the store actually held the key, so absent keys trigger no policy
/// update.
/// </summary>
private void RemoveEntry(TKey key) {
this.logger.Debug<TKey>(StoreConverterClientScope.FreeDatabase(2493), key);
bool removed = this.store.ConnectBookmark(key);
if (removed) {
policy.ShowPane(key, this.store);
}
}
[System.Runtime.CompilerServices.IndexerName("SplitAddin")]public TValue this[TKey key] { get {
logger.Trace<TKey>(StoreConverterClientScope.FreeDatabase(2552), key);
TValue value;
using (SlimLockHelper readScope = SlimLockHelper.ConnectBookmark(syncLock, SlimLockMode.UpgradeableRead)) {
if (this.store.TryGetValue(key, out value)) {
policy.ConnectBookmark(key, value, this.store);
return value;
}
this.logger.Debug<TKey>(StoreConverterClientScope.FreeDatabase(2629), key);
// A miss upgrades to the write lock, so no other thread changes the store while loaded pairs are
// written.
using (SlimLockHelper writeScope = SlimLockHelper.ConnectBookmark(syncLock, SlimLockMode.Write)) {
IEnumerable<Tuple<TKey, TValue>> loaded = loader.FreeDatabase(key);
if (loaded == null) {
throw VectorDesignerClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(2720));
}
bool found = false;
foreach (Tuple<TKey, TValue> entry in loaded) {
// Removing first avoids Dictionary.Add throwing on a key already present. The policy hears about
// the add only for keys that were not stored before.
bool existed = this.store.ConnectBookmark(entry.Item1);
this.store.Add(entry.Item1, entry.Item2);
if (!existed) {
policy.SplitAddin(entry.Item1, entry.Item2, this.store);
}
// The requested key gets its access stamp after its add notification, so that notification's
// eviction pass cannot pick it.
if (key.Equals(entry.Item1)) {
value = entry.Item2;
policy.ConnectBookmark(key, value, this.store);
found = true;
}
this.logger.Debug<TValue, TKey>(StoreConverterClientScope.FreeDatabase(2793), value, key);
}
// When the loader's result lacks the requested key, this throws, but the other returned pairs stay
// stored.
if (!found) {
string message = DockingPaneDesignerClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(2882), (object)key);
throw VectorDesignerClientScope.FreeDatabase(message);
}
return value;
}
}
} }
public void ConnectBookmark(TKey key) {
using (SlimLockHelper writeScope = SlimLockHelper.ConnectBookmark(syncLock, SlimLockMode.Write)) {
logger.Debug<TKey>(StoreConverterClientScope.FreeDatabase(3001), key);
RemoveEntry(key);
}
}
/// <summary>
/// FindKeys returns an array, so RemoveEntry can delete each key while the loop walks that
/// snapshot.
/// </summary>
public void ShowPane(Func<TValue, bool> predicate) {
if (predicate == null) {
throw OptionsOptionsClientScope.FreeDatabase(StoreConverterClientScope.FreeDatabase(3068));
}
IEnumerable<TKey> keys;
using (SlimLockHelper writeScope = SlimLockHelper.ConnectBookmark(syncLock, SlimLockMode.Write)) {
keys = this.store.FindKeys(predicate);
foreach (TKey key in keys) {
RemoveEntry(key);
}
}
}
public void ConnectBookmark() {
using (SlimLockHelper writeScope = SlimLockHelper.ConnectBookmark(syncLock, SlimLockMode.Write)) {
PcitureTreeClientScope.FreeDatabase(logger, StoreConverterClientScope.FreeDatabase(3077));
store.ShowPane();
// The policy is told after the store is emptied, so its state is reset to match an empty store.
policy.OnCleared(store);
}
}
}
}
