namespace Model
{
    /// <summary>
    /// The read-only repository, the same type as <see cref="IReadOnlyRepository{TEntity}"/>.
    /// </summary>
    public interface PageResolverFunctionType<out TEntity> : IReadOnlyRepository<TEntity> where TEntity : class, IAggregateRoot
    {
    }
}
