/*
 * Builds a repository for an entity type, either standalone or bound to a given unit of work. Both
 * overloads need explicit type arguments, because neither can be inferred.
 */
namespace Model
{
    public interface IRepositoryFactory
    {
        TRepository Create<TRepository, TEntity>() where TRepository : class, IReadOnlyRepository<TEntity> where TEntity : class, IAggregateRoot;

        TRepository Create<TRepository, TEntity>(IUnitOfWork unitOfWork) where TRepository : class, IReadOnlyRepository<TEntity> where TEntity : class, IAggregateRoot;
    }
}
