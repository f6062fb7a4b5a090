/*
 * Keyed list whose GroupFunction maps each item to a group Guid; GetGroup returns one group as a
 * read-only keyed list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Model
{
    public interface IGroupedKeyedList<T> : IKeyedList<T>, IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable
    {
        Func<T, Guid> GroupFunction { get; }

        IReadOnlyKeyedList<T> GetGroup(System.Guid groupId);
    }
}
