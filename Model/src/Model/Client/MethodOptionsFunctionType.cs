namespace Model
{
    /// <summary>
    /// The writable repository, the same type as <see cref="IRepository{TEntity}"/>.
    /// </summary>
    public interface MethodOptionsFunctionType<TEntity> : IRepository<TEntity> where TEntity : class, IAggregateRoot
    {
    }
}
