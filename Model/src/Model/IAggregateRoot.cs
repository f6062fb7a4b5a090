namespace Model
{
    /// <summary>
    /// Marks an aggregate root, the kind of entity that the repositories hand out.
    /// </summary>
    public interface IAggregateRoot
    {
    }
}
