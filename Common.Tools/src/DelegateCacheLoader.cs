/*
 * Wraps a caller-supplied function as a cache loader. On a miss, the loading cache passes in the
 * key and stores every pair the function returns.
 */
namespace Common.Tools {
using System.Collections.Generic;
using GarsaVik.Common.Tools;
using System;
public sealed class DelegateCacheLoader<TKey, TValue> : ICacheLoader<TKey, TValue> { 
 private readonly Func<TKey, IEnumerable<Tuple<TKey, TValue>>> loadFunction;
public DelegateCacheLoader(Func<TKey, IEnumerable<Tuple<TKey, TValue>>> loadFunction) {
// Rejecting null here means FreeDatabase can invoke the function without its own check.
if (loadFunction == null) {
throw new ArgumentNullException(StoreConverterClientScope.FreeDatabase(3126));
}
this.loadFunction = loadFunction;
}
public IEnumerable<Tuple<TKey, TValue>> FreeDatabase(TKey key) {
return this.loadFunction.Invoke(key);
}
}
}
