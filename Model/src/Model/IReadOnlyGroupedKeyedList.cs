/*
 * Covariant read-only keyed list that can also return the items of one group, selected by Guid.
 */
using System.Collections;
using System.Collections.Generic;

namespace Model
{
    public interface IReadOnlyGroupedKeyedList<out T> : IReadOnlyKeyedList<T>, IReadOnlyList<T>, IReadOnlyCollection<T>, IEnumerable<T>, IEnumerable
    {
        IReadOnlyKeyedList<T> GetGroup(System.Guid groupId);
    }
}
