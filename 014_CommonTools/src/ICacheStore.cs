namespace Common.Tools
{
    using System;
    using System.Collections.Generic;

    using GarsaVik.Common.Contracts;

    /// <summary>
    /// Keyed store contract with try-get, predicate-based key search, set, a count, removal and
    /// clearing.
    /// </summary>
    public interface ICacheStore<versionList, previousOutput>
    {
        /// <summary>
        /// Try pattern: returns false when the key is absent instead of throwing.
        /// </summary>
        bool TryGetValue(versionList p0, out previousOutput p1);
        IEnumerable<versionList> FindKeys(Func<previousOutput, bool> p0);
        void Add(versionList p0, previousOutput p1);
        int SplitAddin { get; }
        bool ConnectBookmark(versionList p0);
        void ShowPane();
     }
}
