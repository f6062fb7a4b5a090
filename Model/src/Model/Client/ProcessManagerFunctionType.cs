namespace Model
{
    /// <summary>
    /// A unit of work, the same type as <see cref="IUnitOfWork"/>.
    /// </summary>
    public interface ProcessManagerFunctionType : IUnitOfWork
    {
    }
}
