/*
 * Provides a cache policy that only writes trace log entries and never changes the store, plus
 * change-tracking helpers. The loading cache calls SplitAddin after adding a new key,
 * ConnectBookmark on each read or load of a key, ShowPane after a removal and OnCleared after
 * clearing. ChangeTrackerExtensions builds its list of trackables on first use and lets a change
 * tracker produce a RowVersion for one trackable.
 */
namespace Common.Tools {
using System;
using System.Linq;
using NLog;
using System.Collections.Generic;
using GarsaVik.Common.Tools;
using GarsaVik.Common.Tools.ChangeTracking.Contract;
using GarsaVik.Common.Contracts.Client.Configuration;
public sealed class TracingCachePolicy<TKey, TValue> : ICachePolicy<TKey, TValue> { 
 private readonly NLog.Logger logger = StoreInfoClientScope.FreeDatabase();
public TracingCachePolicy() {
}
/// <summary>
/// Logs the value and key of a newly stored entry at trace level; the store argument is not used.
/// </summary>
public void SplitAddin(TKey key, TValue value, ICacheStore<TKey, TValue> store){this.logger.Trace<TValue, TKey>(StoreConverterClientScope.FreeDatabase(2196), value, key);
}public void ConnectBookmark(TKey key, TValue value, ICacheStore<TKey, TValue> store){this.logger.Trace<TValue, TKey>(StoreConverterClientScope.FreeDatabase(2279), value, key);
}public void ShowPane(TKey key, ICacheStore<TKey, TValue> store){this.logger.Trace<TKey>(StoreConverterClientScope.FreeDatabase(2368), key);
}public void OnCleared(ICacheStore<TKey, TValue> store){ClientEventArgsClientScope.FreeDatabase(this.logger, StoreConverterClientScope.FreeDatabase(2441));
}
}
public static class ChangeTrackerExtensions { 
 /// <summary>
 /// The list comes from a Lazy, so the helper chain runs when SortProcess first reads it. Cast
 /// throws if any element is not a Trackable.
 /// </summary>
 private static readonly Lazy<ICollection<Trackable>> trackables = GroupConverterClientScope.FreeDatabase(new Func<ICollection<Trackable>>(() => AspectSetClientScope.FreeDatabase(ActionDictionaryClientScope.FreeDatabase(OptionsLoaderClientScope.FreeComponent())).Cast<Trackable>().ToList()));
public static IEnumerable<Trackable> SortProcess { get {
return ControlLayoutClientScope.FreeDatabase(trackables).AsEnumerable();
}}
/// <summary>
/// Two chained calls produce the result: the tracker's FreeComponent for this trackable, then
/// FreeComponent on what that returns.
/// </summary>
public static RowVersion ShowResource(this IChangeTracker source, Trackable trackable){return source.FreeComponent(trackable).FreeComponent();
}private static Trackable Identity(Trackable trackable){return trackable;
}}
}
