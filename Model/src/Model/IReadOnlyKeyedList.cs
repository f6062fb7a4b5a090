/*
 * Covariant read-only list that adds lookup of an item by a Guid key.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Model
{
    public interface IReadOnlyKeyedList<out T> : IReadOnlyList<T>, IReadOnlyCollection<T>, IEnumerable<T>, IEnumerable
    {
        T this[Guid id] { get; }
    }
}
