/*
 * Key-value store contract: TryGetValue reports a hit and hands the value back through its out
 * parameter, FindKeys yields keys whose value passes a predicate, and Add inserts a pair.
 */
namespace Common.Tools
{
    using System;
    using System.Collections.Generic;

    using GarsaVik.Common.Contracts;

    public interface ICacheStore<TKey, TValue>
    {
        bool TryGetValue(TKey p0, out TValue p1);
        IEnumerable<TKey> FindKeys(Func<TValue, bool> p0);
        void Add(TKey p0, TValue p1);
        int SplitAddin { get; }
        bool ConnectBookmark(TKey p0);
        void ShowPane();
     }
}
