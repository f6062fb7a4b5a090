/*
 * Factory method that returns an IUnitOfWork, which is IDisposable.
 */
namespace Model
{
    public interface IUnitOfWorkFactory
    {
        IUnitOfWork Create();
    }
}
