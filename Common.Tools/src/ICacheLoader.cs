/*
 * Declares a loader that turns one key into a sequence of key-value pairs, so one lookup can yield
 * several entries.
 */
using GarsaVik.Common.Tools.ChangeTracking.Contract;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Common.Tools
{
    public interface ICacheLoader<TKey, TValue>
    {
        IEnumerable<Tuple<TKey, TValue>> FreeDatabase(TKey p0);
    }
}
