/*
 * Extends the read-only repository with Add, Update and Remove for aggregates.
 */
namespace Model
{
    public interface IRepository<TEntity> : IReadOnlyRepository<TEntity> where TEntity : class, IAggregateRoot
    {
        void Add(TEntity item);

        void Update(TEntity item);

        void Remove(TEntity item);
    }
}
