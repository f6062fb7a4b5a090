/*
 * Extension helpers over collections of IEditable entities keyed by their Guid ID. Two of them
 * build lookups from a sequence. Merge reconciles a destination collection with a source by ID: it
 * sends every ID found only in source to insert, every ID found only in destination to delete, and
 * every ID found in both to update.
 */
namespace GarsaVik.Common.Contracts.Client.Global
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;

    public static class Editable
    {
        public static IDictionary<Guid, TEntity> ToDictionary<TEntity>(this IEnumerable<TEntity> entities) where TEntity : class, IEditable
        {
            // Throws ArgumentException when two entities share an ID, as Enumerable.ToDictionary
            // does.
            return entities.ToDictionary(entity => entity.ID);
        }

        public static ConcurrentDictionary<Guid, TEntity> ToConcurrentDictionary<TEntity>(this IEnumerable<TEntity> entities)
            where TEntity : class, IEditable
        {
            // The ConcurrentDictionary constructor likewise throws ArgumentException on a
            // duplicate ID.
            return new ConcurrentDictionary<Guid, TEntity>(entities.Select(entity => new KeyValuePair<Guid, TEntity>(entity.ID, entity)));
        }

        public static void Merge<TDstEntity, TSrcEntity>(
            this ICollection<TDstEntity> destination,
            ICollection<TSrcEntity> source,
            Action<TSrcEntity> insert,
            Action<TDstEntity, TSrcEntity> update,
            Action<TDstEntity> delete)
            where TDstEntity : class, IEditable
            where TSrcEntity : class, IEditable
        {
            // Union yields each distinct ID once, then two group joins find the matching item on
            // each side; SingleOrDefault throws if an ID repeats within one collection. ToList
            // runs the whole query before any callback, so callbacks that change destination do
            // not disturb the loop. Example: source IDs {A, B} and destination IDs {B, C} give
            // insert A, update B, delete C.
            var query = (from id in source.Select(p => p.ID).Union(destination.Select(p => p.ID))
                         join dto in source on id equals dto.ID into dtos
                         select new { id, dtos }

                         into unionXY
                             join position in destination on unionXY.id equals position.ID into positions
                             select new { id = unionXY.id, dto = unionXY.dtos.SingleOrDefault(), position = positions.SingleOrDefault() })
                                                  .ToList();

            foreach (var r in query)
            {
                if (r.dto == null)
                    delete(r.position);
                else if (r.position == null)
                    insert(r.dto);
                else update(r.position, r.dto);
            }
        }
    }
}
