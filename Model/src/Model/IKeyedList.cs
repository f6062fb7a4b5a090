/*
 * List whose items can also be reached by a Guid key, which IdentityFunction derives from each
 * item.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Model
{
    public interface IKeyedList<T> : IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable
    {
        Func<T, Guid> IdentityFunction { get; }

        bool Contains(Guid id);

        T this[Guid id] { get; }
    }
}
