/*
 * Extends the entity lookup with FreeDatabase, which returns all entities wrapped in a
 * LockedEntity.
 */
namespace Common.Tools
{
    using System.Collections.Generic;

    using GarsaVik.Common.Contracts;

    public interface IListableEntityCache<TEntity, in TKey> : IEntityCache<TEntity, TKey>
    {
       LockedEntity<IEnumerable<TEntity>> FreeDatabase();
    }
}
