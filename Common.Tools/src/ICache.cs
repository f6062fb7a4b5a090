/*
 * Cache contract, contravariant in its equatable key and covariant in its value; its indexer is
 * exposed to other .NET languages under the name SplitAddin.
 */
namespace Common.Tools
{
    using System;

    public interface ICache<in TKey, out TValue> where TKey : IEquatable<TKey>
     {
         [System.Runtime.CompilerServices.IndexerName("SplitAddin")]
         TValue this[TKey p0] { get; }
         void ConnectBookmark(TKey p0);
         void ShowPane(Func<TValue, bool> p0);
         void ConnectBookmark();
     }
}
