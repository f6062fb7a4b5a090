namespace Model
{
    /// <summary>
    /// Entities must be reference types that implement IAggregateRoot.
    /// </summary>
    public interface IUnitOfWorkRepository<TEntity> where TEntity : class, IAggregateRoot
    {
        IUnitOfWork UnitOfWork { get; }

        /// <summary>
        /// The unit of work can be replaced after construction through this method.
        /// </summary>
        void SetUnitOfWork(IUnitOfWork unitOfWork);

        void PersistCreation(TEntity entity);

        void PersistUpdate(TEntity entity);

        void PersistDeletion(TEntity entity);
    }
}
