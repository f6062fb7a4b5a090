/*
 * Covariant read-only repository: fetch one aggregate by Guid, or enumerate all of them.
 */
using System;
using System.Collections.Generic;

namespace Model
{
    public interface IReadOnlyRepository<out TEntity> where TEntity : class, IAggregateRoot
    {
        TEntity FindBy(Guid key);

        IEnumerable<TEntity> FindAll();
    }
}
